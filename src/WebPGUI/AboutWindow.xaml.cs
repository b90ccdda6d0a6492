using System.Windows;

namespace WebPGUI
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            // Loads the layout from AboutWindow.xaml; without it the window is blank.
            InitializeComponent();
        }
    }
}
