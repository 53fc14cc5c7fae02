/*
 * Runs each DRANOVAN indicator on Chart's rising bars and checks its log, which plots hold a value
 * and which stay empty, and its drawings and bar colour. Most tests go through Chart.Run, so three
 * bars are set up and run before the asserts.
 */
using System.Drawing;
using System.Linq;
using NinjaTrader.Cbi;
using NinjaTrader.Indicator;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The native library refuses the entitlement, so each indicator runs its not-entitled path.
	/// </summary>
	public class IndicatorTests
	{
		/// <summary>
		/// The count is exact, so one log call too many or too few on any bar fails. Assert.All
		/// passes on an empty list, so only the count catches a missing log.
		/// </summary>
		static void AssertLogged(IndicatorBase indicator, int count, LogLevel level)
		{
			Assert.Equal(count, indicator.LogLines.Count);
			Assert.All(indicator.LogLines, line => Assert.Equal(level, line.Level));
			Assert.All(indicator.LogLines, line => Assert.StartsWith("INDICATOR NOT ENTITLED", line.Text));
		}

		[Fact]
		public void BoxesDrawsItsErrorAtTheNextBarsHighAndSetsTheBox()
		{
			// ScannerLevels is set before SetUp because SetUp calls Initialize only once;
			// UpdateTo(1) runs bars 0 and 1, leaving bar 2 as a later bar.
			DRANOVAN_Boxes boxes = new DRANOVAN_Boxes { ScannerLevels = 1 };
			boxes.Input = Chart.RisingBars(3);
			boxes.SetUp();
			boxes.UpdateTo(1);

			// Initialize, then on each bar the error state and the refused bar.
			AssertLogged(boxes, 5, LogLevel.Error);
			DrawObject text = boxes.DrawObjects["DRANOVANErr"];
			Assert.Equal(1, text.StartBar);
			// On bar 1 the text stands at 103, the next bar's high in RisingBars (101 + 2).
			Assert.Equal(103, text.StartY);
			Assert.Equal(Color.Black, text.Color);
			// Top, Ctr and Bot hold 0 on this bar, while ScanTop holds no value.
			Assert.True(boxes.Top.ContainsValue(0) && boxes.Ctr.ContainsValue(0) && boxes.Bot.ContainsValue(0));
			Assert.Equal(0, boxes.Top[0]);
			Assert.False(boxes.ScanTop.ContainsValue(0));

			// On the newest bar there is no later one: the text stands at its own high.
			boxes.UpdateTo(2);
			// Bar 2's own high is also 101 + 2 = 103.
			Assert.Equal(103, boxes.DrawObjects["DRANOVANErr"].StartY);
			// The text is redrawn under the same tag, which replaces it, so one object remains.
			Assert.Single(boxes.DrawObjects);
		}

		[Fact]
		public void FloatPclLeavesASwitchedOffPlotEmpty()
		{
			DRANOVAN_FloatPCL pcl = Chart.Run(new DRANOVAN_FloatPCL { PlotR2 = false }, 3);

			// Four error lines over three bars.
			AssertLogged(pcl, 4, LogLevel.Error);
			Assert.False(pcl.R2.ContainsValue(0));
			Assert.True(pcl.R1.ContainsValue(0) && pcl.S3.ContainsValue(0) && pcl.C4.ContainsValue(0));
		}

		[Fact]
		public void StaticPclAlertsAndLeavesASwitchedOffPlotEmpty()
		{
			DRANOVAN_StaticPCL pcl = Chart.Run(new DRANOVAN_StaticPCL { PlotC3 = false }, 3);

			// Same shape as FloatPCL, but every line is logged at Alert level.
			AssertLogged(pcl, 4, LogLevel.Alert);
			Assert.False(pcl.C3.ContainsValue(0));
			Assert.True(pcl.C2.ContainsValue(0) && pcl.R1.ContainsValue(0) && pcl.S1.ContainsValue(0));
		}

		[Fact]
		public void MarketMapDrawsNoLine()
		{
			DRANOVAN_MarketMap map = Chart.Run(new DRANOVAN_MarketMap { Bar1 = 1, Bar2 = 1 }, 3);

			AssertLogged(map, 4, LogLevel.Error);
			// With Bar1 and Bar2 both 1 nothing is drawn.
			Assert.Empty(map.DrawObjects);
		}

		[Fact]
		public void NavigatorSetsItsZeroStatePlotsOnly()
		{
			DRANOVAN_Navigator navigator = Chart.Run(new DRANOVAN_Navigator(), 3);

			AssertLogged(navigator, 4, LogLevel.Error);
			// Four plots hold a value on the last bar, and the six checked below hold none.
			Assert.True(navigator.NegBelow.ContainsValue(0) && navigator.AboveMA.ContainsValue(0) && navigator.MA.ContainsValue(0) && navigator.NotSideways.ContainsValue(0));
			Assert.False(navigator.Sideways.ContainsValue(0) || navigator.BelowMA.ContainsValue(0) || navigator.PosAbove.ContainsValue(0)
				|| navigator.NegAbove.ContainsValue(0) || navigator.PosBelow.ContainsValue(0) || navigator.Magenta.ContainsValue(0));
		}

		[Fact]
		public void RatioHoldsItsZeroLine()
		{
			DRANOVAN_Ratio ratio = Chart.Run(new DRANOVAN_Ratio(), 3);

			AssertLogged(ratio, 4, LogLevel.Error);
			// Each of the three bars has a ZZ value, read with barsAgo 0, 1 and 2 from bar 2.
			Assert.All(new[] { 0, 1, 2 }, barsAgo => Assert.True(ratio.ZZ.ContainsValue(barsAgo)));
			Assert.Equal(0, ratio.ZZ[0]);
		}

		[Fact]
		public void VegaSetsNoBarColourAndNoStop()
		{
			DRANOVAN_Vega vega = Chart.Run(new DRANOVAN_Vega { SHOW_STOPS = 1 }, 3);

			AssertLogged(vega, 4, LogLevel.Error);
			// SHOW_STOPS is 1, yet the last bar keeps Color.Empty and Stop holds no value.
			Assert.True(vega.BarColor.IsEmpty);
			Assert.False(vega.Stop.ContainsValue(0));
		}
	}
}
