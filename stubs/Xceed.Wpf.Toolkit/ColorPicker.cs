// Stands in for the Extended WPF Toolkit's ColorPicker, which no package registry here serves.
// A ComboBox of the named colours of System.Windows.Media.Colors; the chosen one is SelectedColor.
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color?), typeof(ColorPicker), new PropertyMetadata(null, SelectedColor_Changed));

        public ColorPicker()
        {
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Items.Add(new ComboBoxItem { Content = property.Name, Tag = property.GetValue(null) });
            }
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        //The chosen name sets the colour.
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem != null)
                SelectedColor = (Color)((ComboBoxItem)SelectedItem).Tag;
        }

        //A colour set in XAML or code selects its name.
        private static void SelectedColor_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            var selected = picker.SelectedItem as ComboBoxItem;
            if (selected != null && selected.Tag.Equals(e.NewValue))
                return;
            // A colour outside the named ones leaves nothing selected here, while the toolkit's
            // picker shows any colour.
            picker.SelectedItem = null;
            foreach (ComboBoxItem item in picker.Items)
            {
                if (item.Tag.Equals(e.NewValue))
                {
                    picker.SelectedItem = item;
                    return;
                }
            }
        }
    }
}
