/*
 * Runs Example.Program.Main in-process and checks what it prints for the shipped bars file, and
 * its exit code on bad input. Start swaps the process-wide Console.Out for a StringWriter, puts
 * the original back in a finally even when the exit-code assert fails, and returns the output as
 * non-empty lines.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start: the example plays the platform's chart and analyzer on the shipped bars.
	/// </summary>
	public class ExampleTests
	{
		/// <summary>
		/// Resolved four levels up from the test binary's base directory, so it depends on where
		/// the build puts the test assembly.
		/// </summary>
		static readonly string ShippedBars = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../example/DEMO.txt");

		static string[] Start(params string[] args)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				Assert.Equal(0, Example.Program.Main(args));
			}
			finally
			{
				Console.SetOut(console);
			}
			// RemoveEmptyEntries drops blank lines, so line indexes below count only printed
			// lines.
			return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		[Fact]
		public void ChartPrintsHeaderBarsAndLog()
		{
			// MABars=0 goes in, yet the header asserts MABars=1; the header reads each property
			// back after setting it, so it shows the stored value.
			string[] lines = Start("DRANOVAN_Navigator", ShippedBars, "MABars=0", "SDevs=2.5");

			Assert.StartsWith("DRANOVAN_Navigator on DEMO, Day 1: MABars=1 ", lines[0]);
			Assert.Contains(" SDevs=2.5 ", lines[0]);
			// lines[1] comes before the first bar line, so it was logged during SetUp; with 30
			// bars the 31 error lines below are that one plus those logged while the bars run.
			Assert.Equal("log Error: INDICATOR NOT ENTITLED. For help, please email help@vendor.example", lines[1]);
			Assert.Equal("2026-10-01 00:00:00 NotSideways=0 AboveMA=0 MA=0 NegBelow=0", lines[2]);
			Assert.Equal(30, lines.Count(line => line.StartsWith("2026-")));
			Assert.Equal(31, lines.Count(line => line.StartsWith("log Error: ")));
		}

		[Fact]
		public void AnalyzerPrintsTheAdxOnceItHasBarsEnough()
		{
			// With period 5 ADX first stands on bar 2 * 5 - 1 = 9. lines[9] is bar 8, so it has
			// none, and bars 9 to 29 give 21 ADX lines.
			string[] lines = Start("Column", ShippedBars, "5");

			Assert.Equal("Column ADX(5) on DEMO", lines[0]);
			Assert.Equal(30, lines.Length - 1);
			Assert.DoesNotContain("ADX=", lines[9]);
			Assert.Equal(21, lines.Count(line => line.Contains(" ADX=")));
		}

		[Fact]
		public void BadIndicatorNameOrMissingFilePrintsUsage()
		{
			// An unknown indicator name and a missing file each make Main print usage and return
			// 2.
			Assert.Equal(2, Example.Program.Main(new[] { "DRANOVAN_None", ShippedBars }));
			Assert.Equal(2, Example.Program.Main(new[] { "DRANOVAN_Ratio", "missing.txt" }));
		}
	}
}
