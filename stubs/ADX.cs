// Stand-in for the host platform's built-in ADX indicator, which src/Indicator/Indicator.cs names.
// Written from Welles Wilder's Directional Movement formula: true range, +DM and -DM, each
// smoothed over Period by Wilder's method, +DI and -DI, DX, then ADX as the smoothed DX.
using System;
using System.ComponentModel;
using System.Drawing;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
	[Description("Average Directional Index: trend strength from 0 to 100, whatever its direction.")]
	public class ADX : Indicator
	{
		private int period = 14;
		private double trueRange;
		private double plusDM;
		private double minusDM;
		private double sumDX;
		private double adx;

		protected override void Initialize()
		{
			Add(new Plot(Color.FromKnownColor(KnownColor.DarkCyan), PlotStyle.Line, "ADX"));
		}

		/// <summary>
		/// The directional movement needs a previous bar, so +DI and -DI first stand on bar Period,
		/// and ADX, the average of the first Period DX values, on bar 2 * Period - 1.
		/// </summary>
		protected override void OnBarUpdate()
		{
			if (CurrentBar == 0)
				return;

			double range = Math.Max(High[0] - Low[0], Math.Max(Math.Abs(High[0] - Close[1]), Math.Abs(Low[0] - Close[1])));
			double up = High[0] - High[1];
			double down = Low[1] - Low[0];
			double plus = up > down && up > 0 ? up : 0;
			double minus = down > up && down > 0 ? down : 0;

			if (CurrentBar <= Period)
			{
				trueRange += range;
				plusDM += plus;
				minusDM += minus;
				if (CurrentBar < Period)
					return;
			}
			else
			{
				trueRange = trueRange - trueRange / Period + range;
				plusDM = plusDM - plusDM / Period + plus;
				minusDM = minusDM - minusDM / Period + minus;
			}

			double plusDI = trueRange == 0 ? 0 : 100 * plusDM / trueRange;
			double minusDI = trueRange == 0 ? 0 : 100 * minusDM / trueRange;
			double dx = plusDI + minusDI == 0 ? 0 : 100 * Math.Abs(plusDI - minusDI) / (plusDI + minusDI);

			if (CurrentBar < 2 * Period)
			{
				sumDX += dx;
				if (CurrentBar < 2 * Period - 1)
					return;
				adx = sumDX / Period;
			}
			else
				adx = (adx * (Period - 1) + dx) / Period;

			Values[0].Set(adx);
		}

		[Description("Numbers of bars used for calculations")]
		[Category("Parameters")]
		public int Period
		{
			get { return period; }
			set { period = Math.Max(1, value); }
		}
	}
}
