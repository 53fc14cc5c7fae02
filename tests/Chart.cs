using System;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Indicator;
using Xunit;

// The platform drives one chart at a time, and the factories share static scratch objects.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Plays the platform's chart: bars made here, an indicator set up on them and run bar by bar.
	/// </summary>
	static class Chart
	{
		/// <summary>
		/// Daily bars whose every high and low stand above the last bar's.
		/// </summary>
		public static Bars RisingBars(int count)
		{
			Bars bars = new Bars { Instrument = new Instrument("ES 12-26") };
			for (int i = 0; i < count; i++)
				bars.Add(new DateTime(2026, 11, 2).AddDays(i), 100 + i, 101 + i, 99 + i, 100.5 + i, 1000 + i);
			return bars;
		}

		public static T Run<T>(T indicator, int count) where T : IndicatorBase
		{
			indicator.Input = RisingBars(count);
			indicator.SetUp();
			indicator.UpdateTo(count - 1);
			return indicator;
		}

		/// <summary>
		/// An indicator that a user writes: it calls the factories from its own bar updates.
		/// </summary>
		public class Caller : Indicator
		{
			public Action<Caller> OnBar;

			protected override void OnBarUpdate()
			{
				OnBar(this);
			}
		}
	}
}
