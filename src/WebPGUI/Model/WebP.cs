/*
 * Maps each Argument enum value to the flag text of a WebP encoder command line and builds a full
 * argument string from chosen flags and values. The WebP constructor fills the lookup table, and
 * GetArg reads from it. CommandLineBuilder collects arguments and their values in a SortedList
 * keyed by the enum, and keeps them between calls until Clear. Build writes the flags in enum
 * order, whatever order they were added in, and then appends the quoted input file and "-o" with
 * the quoted output file.
 */
using System;
using System.Collections.Generic;

namespace WebPGUI
{
	public class WebP
	{
		//This dictionary is here so you can quickly lookup the command line argument of the enum
		public Dictionary<Argument, string> ArgToString = new Dictionary<Argument, string>();
		public WebP()
		{
			ArgToString.Add(Argument.Help, "--help");
			ArgToString.Add(Argument.LongHelp, "-longhelp");
			// From here on each flag ends with a space, which separates it from the value or next
			// flag that Build appends right after it.
			ArgToString.Add(Argument.QualityFactor, "-q ");
			ArgToString.Add(Argument.AlphaQuality, "-alpha_q ");
			ArgToString.Add(Argument.Preset, "-preset ");
			ArgToString.Add(Argument.LosslessCompressionMethod, "-z ");
			ArgToString.Add(Argument.CompressionMethod, "-m ");
			ArgToString.Add(Argument.Segments, "-segments ");
			ArgToString.Add(Argument.TargetSize, "-size ");
			ArgToString.Add(Argument.TargetPSNR, "-psnr ");
			ArgToString.Add(Argument.InputSize, "-s ");
			ArgToString.Add(Argument.SpatialNoiseShaping, "-sns ");
			ArgToString.Add(Argument.FilterStrength, "-f ");
			ArgToString.Add(Argument.FilterSharpness, "-sharpness ");
			ArgToString.Add(Argument.StrongFilter, "-strong ");
			ArgToString.Add(Argument.SimpleFilter, "-nostrong ");
			ArgToString.Add(Argument.PartitionLimit, "-partition_limit ");
			ArgToString.Add(Argument.AnalysisPass, "-pass ");
			ArgToString.Add(Argument.Crop, "-crop ");
			ArgToString.Add(Argument.Resize, "-resize ");
			ArgToString.Add(Argument.MultiThread, "-mt ");
			ArgToString.Add(Argument.LowMemory, "-low_memory ");
			ArgToString.Add(Argument.MapExtraInfo, "-map ");
			ArgToString.Add(Argument.PrintPSNR, "-print_psnr ");
			ArgToString.Add(Argument.PrintSSIM, "-print_ssim ");
			ArgToString.Add(Argument.PrintLSIM, "-print_lsim ");
			ArgToString.Add(Argument.DumpCompressedOutput, "-d ");
			ArgToString.Add(Argument.AlphaMethod, "-alpha_method ");
			ArgToString.Add(Argument.AlphaFilter, "-alpha_filter ");
			ArgToString.Add(Argument.AlphaExact, "-exact ");
			ArgToString.Add(Argument.AlphaBlend, "-blend_alpha ");
			ArgToString.Add(Argument.NoAlpha, "-noalpha ");
			ArgToString.Add(Argument.Lossless, "-lossless ");
			ArgToString.Add(Argument.NearLossless, "-near_lossless ");
			ArgToString.Add(Argument.Hint, "-hint ");
			ArgToString.Add(Argument.MetaData, "-metadata ");
			ArgToString.Add(Argument.Short, "-short ");
			ArgToString.Add(Argument.Quiet, "-quiet ");
			ArgToString.Add(Argument.Version, "-version ");
			ArgToString.Add(Argument.NoASM, "-noasm ");
			ArgToString.Add(Argument.Verbose, "-v ");
			ArgToString.Add(Argument.JPEGLike, "-jpeg_like ");
			ArgToString.Add(Argument.AutoAdjustFilter, "-af ");
			ArgToString.Add(Argument.PreprocessingFilter, "-pre ");
		}
		/// <summary>
		/// Returns the flag text for the argument. For a value not in the table, such as
		/// (Argument)41, it returns a single space instead of throwing.
		/// </summary>
		public string GetArg(Argument argument)
		{
			string arg;
			if (ArgToString.TryGetValue(argument, out arg))
			{
				return arg;
			}
			return " ";
		}
		/// <summary>
		/// This is the enum that contains a list for all the arguments
		/// </summary>
		public enum Argument
		{
			//Following flags are supported for lossy and lossless compression (compressed WebP put in file.webp)
			Help,
			LongHelp,
			QualityFactor,
			AlphaQuality,
			Preset,
			LosslessCompressionMethod,
			CompressionMethod,
			Segments,
			TargetSize,
			TargetPSNR,
			InputSize,
			SpatialNoiseShaping,
			FilterStrength,
			FilterSharpness,
			StrongFilter,
			SimpleFilter,
			PartitionLimit,
			AnalysisPass,
			Crop,
			Resize,
			MultiThread,
			LowMemory,
			MapExtraInfo,
			PrintPSNR,
			PrintSSIM,
			PrintLSIM,
			DumpCompressedOutput,

			//Following flags are for advanced users
			AlphaMethod,
			AlphaFilter,
			AlphaExact,
			AlphaBlend,
			NoAlpha,
			Lossless,
			NearLossless,
			Hint,
			MetaData,
			Short,
			Quiet,
			Version,
			NoASM,
			Verbose,

			//Experimental options
			JPEGLike = 42,
			AutoAdjustFilter,
			PreprocessingFilter,
		}

		public class CommandLineBuilder
		{
			//sorted list is required so that the arguments are passed correctly.
			private SortedList<Argument, string[]> arguments = new SortedList<Argument, string[]>();
			/// <summary>
			/// Static, so all builders share one instance, which serves only as the flag lookup
			/// table.
			/// </summary>
			static WebP webp = new WebP();
			public CommandLineBuilder()
			{
			}
			public void AddNewArgument(Argument argument)
			{
				// An empty array means the flag is written with no value. SortedList.Add throws if
				// the same Argument is already present, so each flag can be added once until
				// Clear.
				arguments.Add(argument, new string[0]);
			}
			public void AddNewArgument(Argument argument, string[] values)
			{
				arguments.Add(argument, values);
			}
			public void AddNewArgument(Argument argument, int value)
			{
				arguments.Add(argument, new string[] { value.ToString() });
			}
			public void AddNewArgument(Argument argument, string value)
			{
				arguments.Add(argument, new string[] { value });
			}
			//Clears the command line.
			public void Clear()
			{
				arguments.Clear();
			}
			//Builds the command line arguments.
			public string Build(string inputFile, string outputFile)
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				// SortedList enumerates keys in ascending enum value. For example, adding Resize
				// with {"100","50"} and then QualityFactor with 80 yields "-q 80 -resize 100 50 ",
				// because QualityFactor (2) sorts before Resize (19).
				foreach (KeyValuePair<Argument, string[]> entry in arguments)
				{
					builder.Append(webp.GetArg(entry.Key));
					for (int i = 0; i < entry.Value.Length; i++)
					{
						// Each value is followed by a space, so values of multi-value arguments
						// such as Crop or Resize stay separate.
						builder.Append(entry.Value[i] + " ");
					}
				}
				// The paths are wrapped in double quotes so that a path containing spaces stays
				// one argument. The output file comes last, after "-o".
				builder.Append("\"" + inputFile + "\" ");
				builder.Append("-o \"" + outputFile + "\"");
				return builder.ToString();
			}
		}
	}
}
