/*
 * Encodes a tiny PNG with the real cwebp tool, using options from CommandLineBuilder, and checks
 * that the result is a WebP file. cwebp must be on the PATH, because it is started by bare name
 * with shell execution off. The work happens in a fresh temporary directory, which is deleted only
 * after every assertion passes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace WebPGUI
{
    public class ConvertToWebPTests
    {
        //An 8x8 half transparent PNG.
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAYAAADED76LAAAAEklEQVR42mM4kWLUgA8zjAwFAMPbd4GWETP1AAAAAElFTkSuQmCC";

        [Fact]
        public void CwebpEncodesWithTheTickedOptions()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string input = Path.Combine(dir, "in.png");
            string output = Path.Combine(dir, "out.webp");
            File.WriteAllBytes(input, Convert.FromBase64String(Png));

            //As SaveAsWebP adds them for crop, resize, JPEG-like, quality, alpha quality and blend alpha.
            var clBuilder = new WebP.CommandLineBuilder();
            // The 4x4 crop fits inside the 8x8 image, and the resize then scales that crop down to
            // 2x2.
            clBuilder.AddNewArgument(WebP.Argument.Crop, new string[] { "0", "0", "4", "4" });
            clBuilder.AddNewArgument(WebP.Argument.Resize, new string[] { "2", "2" });
            clBuilder.AddNewArgument(WebP.Argument.JPEGLike);
            clBuilder.AddNewArgument(WebP.Argument.QualityFactor, 75);
            clBuilder.AddNewArgument(WebP.Argument.AlphaQuality, 50);
            clBuilder.AddNewArgument(WebP.Argument.AlphaBlend, "0xffffff");
            string args = clBuilder.Build(input, output);

            Process p = Process.Start(new ProcessStartInfo
            {
                FileName = "cwebp",
                RedirectStandardError = true,
                UseShellExecute = false,
                Arguments = args
            });
            // Standard error is read to the end before WaitForExit, so a full pipe cannot stall
            // cwebp.
            string log = p.StandardError.ReadToEnd();
            p.WaitForExit();

            Assert.Contains("-alpha_q 50 ", args);
            // On failure, the message shows the exact arguments and cwebp's log.
            Assert.True(p.ExitCode == 0, args + Environment.NewLine + log);
            byte[] webp = File.ReadAllBytes(output);
            // A WebP file starts with "RIFF" at offset 0 and "WEBP" at offset 8; bytes 4 to 7 hold
            // a size and are skipped.
            Assert.Equal("RIFF", Encoding.ASCII.GetString(webp, 0, 4));
            Assert.Equal("WEBP", Encoding.ASCII.GetString(webp, 8, 4));
            Directory.Delete(dir, true);
        }
    }
}
