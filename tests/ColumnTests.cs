using System;
using NinjaTrader.Indicator;
using NinjaTrader.MarketAnalyzer;
using Xunit;

namespace Tests
{
	public class ColumnTests
	{
		/// <summary>
		/// Every high and low above the last bar's: -DM stays 0, so +DI alone stands and ADX is 100.
		/// </summary>
		[Fact]
		public void AdxConditionReadsTheRowsBarsThroughTheLeadIndicator()
		{
			Column column = new Column();
			ADX adx = column.ADX(3);
			Assert.Same(adx, column.ADX(3));
			Assert.Contains(adx, column.LeadIndicator.Indicators);

			column.CalculateOnBarClose = false;
			Assert.False(column.LeadIndicator.CalculateOnBarClose);

			for (int bar = 0; bar < 8; bar++)
				column.Input.Add(new DateTime(2026, 11, 2).AddDays(bar), 100 + bar, 101 + bar, 99 + bar, 100.5 + bar, 1000);
			column.LeadIndicator.SetUp();

			// ADX first stands on bar 2 * period - 1.
			column.LeadIndicator.UpdateTo(4);
			Assert.False(adx.Values[0].ContainsValue(0));
			column.LeadIndicator.UpdateTo(7);
			Assert.Equal(7, adx.CurrentBar);
			Assert.Equal(100, adx.Values[0][0], 9);

			column.Dispose();
			Assert.Empty(column.LeadIndicator.Indicators);
		}
	}
}
