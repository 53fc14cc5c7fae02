/*
 * Asserts how the factory methods that an indicator calls behave. A child made inside OnBarUpdate
 * is already on the caller's bar, repeated calls return one cached child, and settings or input
 * that differ yield a new child. LastBarOnChart follows both the bar and CalculateOnBarClose.
 */
using System.Collections.Generic;
using NinjaTrader.Indicator;
using Xunit;

namespace Tests
{
	public class FactoryTests
	{
		[Fact]
		public void ChildMadeInOnBarUpdateIsReadOnTheSameBar()
		{
			List<DRANOVAN_Ratio> children = new List<DRANOVAN_Ratio>();
			List<bool> read = new List<bool>();
			Chart.Run(new Chart.Caller
			{
				OnBar = caller =>
				{
					DRANOVAN_Ratio ratio = caller.DRANOVANRatio(3, 3, 10);
					children.Add(ratio);
					// IndicatorCollection.InsertItem runs the new child up to the owner's current
					// bar, so it must have a value on that same bar.
					read.Add(ratio.CurrentBar == caller.CurrentBar && ratio.ZZ.ContainsValue(0));
				}
			}, 3);

			Assert.Equal(new[] { true, true, true }, read);
			// Three bars call the factory three times with equal arguments, and every call must
			// give back the first child.
			Assert.All(children, child => Assert.Same(children[0], child));
		}

		[Fact]
		public void CacheMatchesSettingsAsTheSettersClampThemAndTheInput()
		{
			// Two bars with an empty handler leave the caller on bar 1, and each child made later
			// is brought up to bar 1.
			Chart.Caller caller = Chart.Run(new Chart.Caller { OnBar = _ => { } }, 2);

			DRANOVAN_Boxes boxes = caller.DRANOVAN_Boxes(0, 7, 2);
			// 0 was passed, yet Length is 1 and a call with 1 returns the same child, so the
			// lookup compares the stored values.
			Assert.Equal(1, boxes.Length);
			Assert.Equal(1, boxes.CurrentBar);
			Assert.Same(boxes, caller.DRANOVAN_Boxes(1, 7, 2));
			Assert.NotSame(boxes, caller.DRANOVAN_Boxes(1, 7, 3));
			Assert.NotSame(boxes, caller.DRANOVAN_Boxes(Chart.RisingBars(2), 1, 7, 2));
			// A different last argument and a different input each add a child: three registered
			// in all.
			Assert.Equal(3, caller.Indicators.Count);
		}

		[Fact]
		public void VegaLookupComparesRawArgumentsAndItsChildCalculatesOnEveryTick()
		{
			Chart.Caller caller = Chart.Run(new Chart.Caller { OnBar = _ => { } }, 2);
			Assert.True(caller.CalculateOnBarClose);

			DRANOVAN_Vega vega = caller.DRANOVAN_Vega(2, 7, 1.5, 7, 3, 100);
			// The base constructor defaults to true, so false here was set for the child alone.
			Assert.False(vega.CalculateOnBarClose);
			Assert.Same(vega, caller.DRANOVAN_Vega(2, 7, 1.5, 7, 3, 100));

			// 0 is stored as 1, so the raw 0 never matches the instance built with it.
			DRANOVAN_Vega clamped = caller.DRANOVAN_Vega(0, 7, 1.5, 7, 3, 100);
			Assert.Equal(1, clamped.SIGNALSTRENGTH);
			Assert.NotSame(clamped, caller.DRANOVAN_Vega(0, 7, 1.5, 7, 3, 100));
		}

		[Fact]
		public void MarketMapLastBarOnChartFollowsCalculateOnBarClose()
		{
			// Three bars. On bar 1 it is true with bar-close calculation and false without. On bar
			// 2, the newest, the answers swap.
			DRANOVAN_MarketMap map = new DRANOVAN_MarketMap { Input = Chart.RisingBars(3) };
			map.SetUp();
			map.UpdateTo(1);
			Assert.True(map.LastBarOnChart());
			map.CalculateOnBarClose = false;
			Assert.False(map.LastBarOnChart());
			map.UpdateTo(2);
			Assert.True(map.LastBarOnChart());
			map.CalculateOnBarClose = true;
			Assert.False(map.LastBarOnChart());
		}
	}
}
