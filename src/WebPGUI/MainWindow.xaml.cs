/*
 * Provides a WPF front end for the cwebp encoder. It turns the state of its checkboxes, sliders,
 * text boxes and combo boxes into arguments on a shared WebP.CommandLineBuilder, builds a command
 * line and runs cwebp.exe from the webpbin folder on a background task. Lines from the encoder's
 * standard output and error are pushed into a fixed 32-slot text buffer and redrawn into a text
 * box on the UI thread. Most of the remaining handlers enable an input only while its checkbox is
 * checked, or keep groups of options mutually exclusive so conflicting flags are not both sent.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace WebPGUI
{
    /// <summary>
    /// Interaction logic for WebPWindow.xaml
    /// </summary>
    public partial class WebPWindow : Window
    {
        /// <summary>
        /// The folder prefix is concatenated with cwebpPath for the executable path and appended to
        /// the current directory for the working directory. Its trailing backslash lets both
        /// concatenations work without inserting a separator.
        /// </summary>
        internal string webpbinPath = @"webpbin\";
        internal string cwebpPath = @"cwebp.exe";
        internal string dwebpPath = @"dwebp.exe";

        /// <summary>
        /// Holds the next slot in consoleText to write. It climbs from 0 and stops at the last
        /// index (31); after that ConsoleAddLine scrolls the buffer instead of advancing.
        /// </summary>
        internal int consoleIndex = 0;
        #region Console Output to String
        /// <summary>
        /// A single builder is reused for every conversion. SaveAsWebP clears it first so options
        /// from an earlier run are not carried over.
        /// </summary>
        private WebP.CommandLineBuilder clBuilder;
        /// <summary>
        /// Holds 32 lines shared by ConsoleAddLine (writer), UpdateConsole (display) and
        /// ConsoleTextToString. It is never reset, so lines persist across conversions.
        /// </summary>
        internal string[] consoleText = new string[32];
        #endregion
        #region Constructors
        public WebPWindow()
        {
            InitializeComponent();
            clBuilder = new WebP.CommandLineBuilder();
        }
        #endregion
        #region File Selectors
        private void btnSelectInputFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            // Each filter is a display|pattern pair, and several patterns are joined with
            // semicolons. The first entry lets every supported type show at once.
            f.Filter = "All Image Files|*.png;*.bmp;*.jpg;*.jpeg;*.tiff;*.tif;*.gif;*.webp|Portable Network Graphic|*.png|Bitmap|*.bmp|JPEG|*.jpg;*.jpeg|Tagged Image File Format|*.tiff;*.tif|GIF|*.gif|WebP|*.webp";
            f.CheckFileExists = true;
            f.CheckPathExists = true;
            if(f.ShowDialog()==true)
            {
                txtInputFilePath.Text = f.FileName;
            }
        }
        private void txtInputFilePath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The Convert button is enabled only while the text names an existing file, whether it
            // was typed or picked through the dialog.
            btnConvertToWebP.IsEnabled = File.Exists(txtInputFilePath.Text);
        }
        #endregion
        #region Button Conversion
        private void btnConvertToWebP_Click(object sender, RoutedEventArgs e)
        {
            // Existence is checked again because the file may have gone since the button was
            // enabled.
            if (!File.Exists(txtInputFilePath.Text))
                return;
            SaveFileDialog f = new SaveFileDialog();
            f.Filter = "WebP|*.webp";
            f.OverwritePrompt = true;
            f.ValidateNames = true;
            // The suggested output sits beside the input with the same base name. For example,
            // "C:\img\photo.png" gives the directory "C:\img\" and the file name "photo.webp".
            f.InitialDirectory = GetFullDirectory(txtInputFilePath.Text);
            f.FileName = GetFileName(txtInputFilePath.Text, true) + ".webp";
            if(f.ShowDialog()==true)
            {
                SaveAsWebP(txtInputFilePath.Text, f.FileName);
            }
        }
        /// <summary>
        /// Returns everything up to and including the last backslash, so "C:\img\a.png" yields
        /// "C:\img\". A path without a backslash yields an empty string, and forward slashes are
        /// not treated as separators.
        /// </summary>
        private string GetFullDirectory(string path)
        {
            var lastIndexOfBackSlash = path.LastIndexOf('\\');
            if (lastIndexOfBackSlash == -1)
                return "";
            else
                return path.Substring(0, lastIndexOfBackSlash + 1);

        }
        /// <summary>
        /// Returns the text after the last backslash. With stripExtension it also drops everything
        /// from the last period onward, so "C:\img\a.b.png" gives "a.b". A path with no backslash
        /// is returned whole, extension included, whatever stripExtension says.
        /// </summary>
        private string GetFileName(string fullPath, bool stripExtension)
        {
            var lastIndexOfBackSlash = fullPath.LastIndexOf('\\');
            if (lastIndexOfBackSlash == -1)
            {
                return fullPath;
            }
            else
            {
                if (stripExtension)
                {
                    // The period is searched across the entire path, not just the part after the
                    // last backslash.
                    var lastIndexOfPeriod = fullPath.LastIndexOf(".");
                    if (lastIndexOfPeriod != -1)
                        return fullPath.Substring(lastIndexOfBackSlash + 1, lastIndexOfPeriod - (lastIndexOfBackSlash + 1));
                }
                return fullPath.Substring(lastIndexOfBackSlash + 1);
            }
        }
        /// <summary>
        /// Reads each enabled option in a fixed order, adds the matching builder argument, builds
        /// the command line and logs it. It then starts cwebp on a background task and returns
        /// before encoding finishes; results reach the user only through console lines.
        /// </summary>
        internal void SaveAsWebP(string inputFilePath, string outputFilePath)
        {
            // Only the visible text is cleared here. consoleText still holds earlier lines, so the
            // next UpdateConsole shows them again.
            txtConsoleOutput.Text = "";
            clBuilder.Clear();
            if (cbxVerbose.IsChecked == true)
                clBuilder.AddNewArgument(WebP.Argument.Verbose);
            if (cbxQuiet.IsChecked == true)
                clBuilder.AddNewArgument(WebP.Argument.Quiet);
            if (cbxShort.IsChecked == true)
                clBuilder.AddNewArgument(WebP.Argument.Short);
            
            // Items are ComboBoxItem entries, and the displayed text "Unset" means the option is
            // left out. Any other text is passed in lower case, so "Photo" becomes "photo".
            if (((ComboBoxItem)cbxPreset.SelectedValue).Content.ToString() != "Unset")
            {
                clBuilder.AddNewArgument(WebP.Argument.Preset, ((ComboBoxItem)cbxPreset.SelectedValue).Content.ToString().ToLower());
            }
            if(((ComboBoxItem)cbxHint.SelectedValue).Content.ToString() != "Unset")
            {
                clBuilder.AddNewArgument(WebP.Argument.Hint, ((ComboBoxItem)cbxHint.SelectedValue).Content.ToString().ToLower());
            }
            // Lossless mode adds both the flag and the method level, taken from the slider and
            // truncated to an int.
            if (cbxLosslessCompressionMethod.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.Lossless);
                clBuilder.AddNewArgument(WebP.Argument.LosslessCompressionMethod, (int)tbrLosslessCompressionMethod.Value);
            }
            if(cbxCrop.IsChecked == true)
            {
                // Crop values go in the order x, y, width, height. A field that fails to parse
                // becomes "0" because TryParse sets intVal to 0 on failure; for example "12px"
                // gives "0".
                string[] cropVals = new string[4];
                int intVal = 0;
                Int32.TryParse(txtCropX.Text, out intVal);
                cropVals[0] = intVal.ToString();
                Int32.TryParse(txtCropY.Text, out intVal);
                cropVals[1] = intVal.ToString();
                Int32.TryParse(txtCropW.Text, out intVal);
                cropVals[2] = intVal.ToString();
                Int32.TryParse(txtCropH.Text, out intVal);
                cropVals[3] = intVal.ToString();
                clBuilder.AddNewArgument(WebP.Argument.Crop, cropVals);
            }
            if(cbxResize.IsChecked==true)
            {
                // Width comes before height, and the same parse-failure fallback to "0" applies.
                string[] resizeVals = new string[2];
                int intVal = 0;
                Int32.TryParse(txtResizeW.Text, out intVal);
                resizeVals[0] = intVal.ToString();
                Int32.TryParse(txtResizeH.Text, out intVal);
                resizeVals[1] = intVal.ToString();
                clBuilder.AddNewArgument(WebP.Argument.Resize, resizeVals);
            }
            if (cbxMultithread.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.MultiThread);
            }
            if (cbxLowMemory.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.LowMemory);
            }
            if (cbxNoASM.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.NoASM);
            }
            if (cbxCompressionMethod.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.CompressionMethod, (int)tbrCompressionMethod.Value);
            }
            // The text is parsed as a double, scaled by powers of 1024 for the chosen unit and
            // truncated to long. For example, "1.5" with "KBs" gives 1536 and with "MBs" gives
            // 1572864. An unmatched unit leaves 0, and unparseable text adds no argument at all.
            if(cbxTargetSize.IsChecked==true)
            {
                double doubleVal = 0;
                if(Double.TryParse(txtTargetSize.Text,out doubleVal))
                {
                    var selectedSizeType = ((ComboBoxItem)cbxTargetSizeType.SelectedValue).Content.ToString();
                    long bytesVal = 0;
                    switch(selectedSizeType)
                    {
                        case "Bytes":
                            {
                                bytesVal = (long)doubleVal;
                                break;
                            }
                        case "KBs":
                            {
                                bytesVal = (long)(doubleVal * 1024.0d);
                                break;
                            }
                        case "MBs":
                            {
                                bytesVal = (long)(doubleVal * 1024.0d * 1024.0d);
                                break;
                            }
                        case "GBs":
                            {
                                bytesVal = (long)(doubleVal * 1024.0d * 1024.0d * 1024.0d);
                                break;
                            }
                        case "TBs":
                            {
                                bytesVal = (long)(doubleVal * 1024.0d * 1024.0d * 1024.0d * 1024.0d);
                                break;
                            }
                    }
                    clBuilder.AddNewArgument(WebP.Argument.TargetSize, new string[] { bytesVal.ToString() });
                }
            }
            if(cbxJpegLike.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.JPEGLike);
            }
            if(cbxQualityFactor.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.QualityFactor, (int)tbrQualityFactor.Value);
            }
            if (cbxPrintPSNR.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.PrintPSNR);
            }
            if (cbxPrintSSIM.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.PrintSSIM);
            }
            if (cbxPrintLSIM.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.PrintLSIM);
            }
            if(cbxAnalysisPasses.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.AnalysisPass, (int)tbrAnalysisPasses.Value);
            }
            if(cbxSegments.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.Segments, (int)tbrSegments.Value);
            }
            if(cbxTargetPSNR.IsChecked==true)
            {
                float floatVal = 0;
                // If the PSNR text does not parse as a float, the option is left out without any
                // message.
                if (Single.TryParse(txtTargetPSNR.Text, out floatVal))
                {
                    clBuilder.AddNewArgument(WebP.Argument.TargetPSNR, new string[] { floatVal.ToString() });
                }
            }
            if(cbxSNS.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.SpatialNoiseShaping, (int)tbrSNS.Value);
            }
            if(cbxFilterStrength.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.FilterStrength, (int)tbrFilterStrength.Value);
            }
            if(cbxFilterSharpness.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.FilterSharpness, (int)tbrFilterSharpness.Value);
            }
            if(cbxStrongFilter.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.StrongFilter);
            }
            if(cbxSimpleFilter.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.SimpleFilter);
            }
            if(cbxAlphaMethod.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.AlphaMethod, (int)tbrAlphaMethod.Value);
            }
            if(cbxPartitionLimit.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.PartitionLimit, (int)tbrPartitionLimit.Value);
            }
            if(cbxExact.IsChecked == true)
            {
                clBuilder.AddNewArgument(WebP.Argument.AlphaExact);
            }
            if(cbxNoAlpha.IsChecked==true)
            {
                clBuilder.AddNewArgument(WebP.Argument.NoAlpha);
            }
            if (cbxAlphaQuality.IsChecked == true)
                clBuilder.AddNewArgument(WebP.Argument.AlphaQuality, (int)tbrAlphaQuality.Value);
            // The alpha filter follows the same "Unset" convention as preset and hint.
            if (((ComboBoxItem)cbxAlphaFilter.SelectedValue).Content.ToString() != "Unset")
                clBuilder.AddNewArgument(WebP.Argument.AlphaFilter, ((ComboBoxItem)cbxAlphaFilter.SelectedValue).Content.ToString().ToLower());
            if(cbxBlendAlpha.IsChecked==true)
            {
                // Only the picker's red, green and blue channels are used; alpha is ignored. For
                // example, (255,128,0) becomes "0xff8000" through ToHexString.
                byte[] bytes = new byte[3];
                bytes[0] = cpBlendAlpha.SelectedColor.Value.R;
                bytes[1] = cpBlendAlpha.SelectedColor.Value.G;
                bytes[2] = cpBlendAlpha.SelectedColor.Value.B;
                string hexString = ToHexString(bytes);
                clBuilder.AddNewArgument(WebP.Argument.AlphaBlend, hexString);
            }
            // The command line is logged and drawn before the process starts, so it appears above
            // the encoder's own output.
            string args = clBuilder.Build(inputFilePath, outputFilePath);
            ConsoleAddLine(args);
            UpdateConsole();
            // The task runs on the thread pool, so WaitForExit blocks that worker rather than the
            // UI. The lambda captures args, which are already fully built at this point.
            Task.Factory.StartNew(() => {
                // Redirecting output requires UseShellExecute to be false, and CreateNoWindow
                // keeps a console from appearing. The working directory is the current directory
                // plus webpbin.
                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = webpbinPath+cwebpPath,
                        WorkingDirectory = Directory.GetCurrentDirectory()+"\\"+webpbinPath,
                        RedirectStandardOutput = true,
                        RedirectStandardError=true,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        Arguments = args
                    }
                };
                // Both streams feed the same handler, so their lines interleave in the console in
                // arrival order.
                p.OutputDataReceived += CaptureOutput;
                p.ErrorDataReceived += CaptureOutput;
                p.Start();
                // Asynchronous reading can start only after Start. Draining both pipes as events
                // lets WaitForExit return without the child stalling on a full output buffer.
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                p.WaitForExit();
            });
        }
        #endregion
        #region Outputs
        /// <summary>
        /// Runs on the process's reader threads, not the UI thread. A null Data value marks the end
        /// of a stream and is skipped, so no empty line is added.
        /// </summary>
        private void CaptureOutput(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null) return;
            
            ConsoleAddLine(e.Data);
            UpdateConsole();
        }
        /// <summary>
        /// Rebuilds the whole text from slots 0 through consoleIndex, including the slot at
        /// consoleIndex itself. Dispatcher.Invoke marshals the work onto the UI thread, which is
        /// needed because callers include background reader threads, and it blocks the caller until
        /// the redraw is done.
        /// </summary>
        private void UpdateConsole()
        {
            txtConsoleOutput.Dispatcher.Invoke(() => 
            {
                txtConsoleOutput.Text = "";
                for (int i = 0; i <= consoleIndex; i++)
                {
                    txtConsoleOutput.Text += consoleText[i] + Environment.NewLine;
                }
                txtConsoleOutput.ScrollToEnd();
            });
        }
        /// <summary>
        /// While consoleIndex is below 31, the text goes into that slot and the index advances.
        /// Once consoleIndex is 31, slots 1..31 first move down one place and slot 0 is discarded.
        /// The text is then written at slot 31 and the index stays at 31.
        /// </summary>
        private void ConsoleAddLine(string text)
        {
            if(consoleIndex==(consoleText.Length-1))
            {
                for(int i=0;i<(consoleText.Length-1);i++)
                {
                    consoleText[i] = consoleText[i + 1];
                }
            }
            consoleText[consoleIndex] = text;
            if (consoleIndex < (consoleText.Length - 1))
            {
                consoleIndex++;
            }
        }
        /// <summary>
        /// Appends all 32 slots whatever consoleIndex is, each followed by a newline. Slots that
        /// were never written come out as empty lines.
        /// </summary>
        private string ConsoleTextToString()
        {
            StringBuilder sb = new StringBuilder();
            for(int i=0;i<consoleText.Length;i++)
            {
                sb.AppendLine(consoleText[i]);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Maps 0–9 to '0'–'9' and 10–15 to 'a'–'f', so 11 becomes 'b'. Callers pass only 4-bit
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static char ToHexDigit(int i) => (char)(i < 10 ? i + '0' : i - 10 + 'a');
        /// <summary>
        /// Produces "0x" followed by two lowercase digits per byte, high nibble first, for a length
        /// of 2 + 2n. For example, {255, 128, 0} gives "0xff8000", and an empty array gives "0x".
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            char[] c = new char[bytes.Length * 2 + 2];
            c[0] = '0';
            c[1] = 'x';
            for (int i = 0; i < bytes.Length; ++i)
            {
                c[2 * i + 2] = ToHexDigit(bytes[i] >> 4);
                c[2 * i + 3] = ToHexDigit(bytes[i] & 0xF);
            }
            return new string(c);
        }
        #endregion
        #region UI Element Events (Fun part)

        /// <summary>
        /// Enable and disable pairs like this one keep inputs editable only while their checkbox is
        /// checked. SaveAsWebP decides from the checkbox, not from the input's enabled state.
        /// </summary>
        private void cbxResize_Checked(object sender, RoutedEventArgs e)
        {
            txtResizeW.IsEnabled = true;
            txtResizeH.IsEnabled = true;
        }

        private void cbxResize_Unchecked(object sender, RoutedEventArgs e)
        {
            txtResizeW.IsEnabled = false;
            txtResizeH.IsEnabled = false;
        }

        private void cbxCrop_Checked(object sender, RoutedEventArgs e)
        {
            txtCropX.IsEnabled = true;
            txtCropY.IsEnabled = true;
            txtCropW.IsEnabled = true;
            txtCropH.IsEnabled = true;
        }
        private void cbxCrop_Unchecked(object sender, RoutedEventArgs e)
        {
            txtCropX.IsEnabled = false;
            txtCropY.IsEnabled = false;
            txtCropW.IsEnabled = false;
            txtCropH.IsEnabled = false;
        }

        private void cbxTargetSize_Checked(object sender, RoutedEventArgs e)
        {
            txtTargetSize.IsEnabled = true;
            cbxTargetSizeType.IsEnabled = true;
        }
        private void cbxTargetSize_Unchecked(object sender, RoutedEventArgs e)
        {
            txtTargetSize.IsEnabled = false;
            cbxTargetSizeType.IsEnabled = false;
        }

        private void cbxCompressionMethod_Checked(object sender, RoutedEventArgs e)
        {
            tbrCompressionMethod.IsEnabled = true;
        }
        private void cbxCompressionMethod_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrCompressionMethod.IsEnabled = false;
        }

        private void tbrLosslessCompressionMethod_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        /// <summary>
        /// Quality factor and lossless exclude each other. Unchecking the other box fires its
        /// Unchecked handler, which disables its slider.
        /// </summary>
        private void cbxQualityFactor_Checked(object sender, RoutedEventArgs e)
        {
            tbrQualityFactor.IsEnabled = true;
            cbxLosslessCompressionMethod.IsChecked = false;
        }

        private void cbxQualityFactor_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrQualityFactor.IsEnabled = false;
        }

        private void cbxLosslessCompressionMethod_Checked(object sender, RoutedEventArgs e)
        {
            tbrLosslessCompressionMethod.IsEnabled = true;
            cbxQualityFactor.IsChecked = false;
        }

        private void cbxLosslessCompressionMethod_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrLosslessCompressionMethod.IsEnabled = false;
        }

        /// <summary>
        /// Verbose, short and quiet are mutually exclusive. The null checks cover Checked firing
        /// while XAML is still loading, before the other controls' fields are assigned.
        /// </summary>
        private void cbxVerbose_Checked(object sender, RoutedEventArgs e)
        {
            if(cbxShort!=null)
                cbxShort.IsChecked = false;
            if(cbxQuiet!=null)
                cbxQuiet.IsChecked = false;
        }

        private void cbxShort_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxVerbose != null)
                cbxVerbose.IsChecked = false;
            if (cbxQuiet != null)
                cbxQuiet.IsChecked = false;
        }
        /// <summary>
        /// Mirrors the slider into its text box as a truncated integer. The null check covers value
        /// changes raised during loading.
        /// </summary>
        private void tbrQualityFactor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtQualityFactor != null)
                txtQualityFactor.Text = ((int)tbrQualityFactor.Value).ToString();
        }

        private void cbxQuiet_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxVerbose != null)
                cbxVerbose.IsChecked = false;
            if (cbxShort != null)
                cbxShort.IsChecked = false;
        }
        #endregion
        #region Menu Click Events
        private void miClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        private void cbxAnalysisPasses_Checked(object sender, RoutedEventArgs e)
        {
            tbrAnalysisPasses.IsEnabled = true;
        }

        private void cbxAnalysisPasses_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrAnalysisPasses.IsEnabled = false;
        }

        private void cbxTargetPSNR_Checked(object sender, RoutedEventArgs e)
        {
            txtTargetPSNR.IsEnabled = true;
        }

        private void cbxTargetPSNR_Unchecked(object sender, RoutedEventArgs e)
        {
            txtTargetPSNR.IsEnabled = false;
        }

        private void cbxSegments_Checked(object sender, RoutedEventArgs e)
        {
            tbrSegments.IsEnabled = true;
        }

        private void cbxSegments_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrSegments.IsEnabled = false;
        }

        private void cbxSNS_Checked(object sender, RoutedEventArgs e)
        {
            tbrSNS.IsEnabled = true;
        }

        private void cbxSNS_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrSNS.IsEnabled = false;
        }

        /// <summary>
        /// Shows the SNS slider value as a truncated integer beside it.
        /// </summary>
        private void tbrSNS_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            txtSNS.Text = ((int)tbrSNS.Value).ToString();
        }

        /// <summary>
        /// The PSNR, SSIM and LSIM print options exclude one another using the same pattern and
        /// load-time null checks.
        /// </summary>
        private void cbxPrintPSNR_Checked(object sender, RoutedEventArgs e)
        {
            if(cbxPrintSSIM!=null)
                cbxPrintSSIM.IsChecked = false;
            if (cbxPrintLSIM != null)
                cbxPrintLSIM.IsChecked = false;
        }

        private void cbxPrintSSIM_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxPrintPSNR != null)
                cbxPrintPSNR.IsChecked = false;
            if (cbxPrintLSIM != null)
                cbxPrintLSIM.IsChecked = false;
        }

        private void cbxPrintLSIM_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxPrintPSNR != null)
                cbxPrintPSNR.IsChecked = false;
            if (cbxPrintSSIM != null)
                cbxPrintSSIM.IsChecked = false;
        }

        private void cbxFilterStrength_Checked(object sender, RoutedEventArgs e)
        {
            tbrFilterStrength.IsEnabled = true;
        }

        private void cbxFilterStrength_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrFilterStrength.IsEnabled = false;
        }

        /// <summary>
        /// Mirrors the filter strength slider as a truncated integer.
        /// </summary>
        private void tbrFilterStrength_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            txtFilterStrength.Text = ((int)tbrFilterStrength.Value).ToString();
        }

        private void cbxFilterSharpness_Checked(object sender, RoutedEventArgs e)
        {
            tbrFilterSharpness.IsEnabled = true;
        }

        private void cbxFilterSharpness_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrFilterSharpness.IsEnabled = false;
        }

        /// <summary>
        /// Strong and simple filtering exclude each other, so checking one unchecks the other.
        /// </summary>
        private void cbxStrongFilter_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxSimpleFilter != null)
                cbxSimpleFilter.IsChecked = false;
        }

        private void cbxSimpleFilter_Checked(object sender, RoutedEventArgs e)
        {
            if (cbxStrongFilter != null)
                cbxStrongFilter.IsChecked = false;
        }

        private void cbxPartitionLimit_Checked(object sender, RoutedEventArgs e)
        {
            tbrPartitionLimit.IsEnabled = true;
        }

        private void cbxPartitionLimit_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrPartitionLimit.IsEnabled = false;
        }

        /// <summary>
        /// Mirrors the partition limit slider as a truncated integer.
        /// </summary>
        private void tbrPartitionLimit_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            txtPartitionLimit.Text = ((int)tbrPartitionLimit.Value).ToString();
        }

        private void cbxAlphaMethod_Checked(object sender, RoutedEventArgs e)
        {
            tbrAlphaMethod.IsEnabled = true;
        }

        private void cbxAlphaMethod_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrAlphaMethod.IsEnabled = false;
        }

        private void cbxAlphaQuality_Checked(object sender, RoutedEventArgs e)
        {
            tbrAlphaQuality.IsEnabled = true;
        }

        private void cbxAlphaQuality_Unchecked(object sender, RoutedEventArgs e)
        {
            tbrAlphaQuality.IsEnabled= false;
        }

        /// <summary>
        /// Mirrors the alpha quality slider, guarded against load-time calls.
        /// </summary>
        private void tbrAlphaQuality_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtAlphaQuality != null)
                txtAlphaQuality.Text = ((int)tbrAlphaQuality.Value).ToString();
        }

        /// <summary>
        /// The colour picker is usable only while blending is checked, and SaveAsWebP reads its
        /// colour only in that case.
        /// </summary>
        private void cbxBlendAlpha_Checked(object sender, RoutedEventArgs e)
        {
            cpBlendAlpha.IsEnabled = true;
        }

        private void cbxBlendAlpha_Unchecked(object sender, RoutedEventArgs e)
        {
            cpBlendAlpha.IsEnabled= false;
        }

        private void mHelp_miAbout_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog opens the About window modally and blocks this window until it closes.
            new AboutWindow().ShowDialog();
        }
    }
}
