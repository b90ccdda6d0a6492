/*
 * Checks that CommandLineBuilder writes options in a fixed order rather than the order they were
 * added, and that Clear drops them while Build still writes the files.
 */
using Xunit;

namespace WebPGUI
{
    public class CommandLineBuilderTests
    {
        [Fact]
        public void BuildPutsArgumentsInTheEnumsOrderAndClearLeavesTheFiles()
        {
            var clBuilder = new WebP.CommandLineBuilder();
            clBuilder.AddNewArgument(WebP.Argument.Verbose);
            clBuilder.AddNewArgument(WebP.Argument.Crop, new string[] { "0", "0", "8", "8" });
            clBuilder.AddNewArgument(WebP.Argument.Preset, "photo");
            clBuilder.AddNewArgument(WebP.Argument.QualityFactor, 80);
            // Verbose was added first, yet -v comes last; every option precedes the quoted input
            // path and the -o output.
            Assert.Equal("-q 80 -preset photo -crop 0 0 8 8 -v \"in.png\" -o \"out.webp\"", clBuilder.Build("in.png", "out.webp"));

            clBuilder.Clear();
            Assert.Equal("\"in.png\" -o \"out.webp\"", clBuilder.Build("in.png", "out.webp"));
        }
    }
}
