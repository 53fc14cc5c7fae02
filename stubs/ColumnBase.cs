// Stand-in for the host platform's market-analyzer column base
// (NinjaTrader.MarketAnalyzer.ColumnBase). The analyzer is not here: a host fills the column's
// Input with a row's bars and drives its LeadIndicator over them.
using NinjaTrader.Data;
using NinjaTrader.Indicator;

namespace NinjaTrader.MarketAnalyzer
{
	public class ColumnBase
	{
		public ColumnBase()
		{
			Input = new Bars();
			CalculateOnBarClose = true;
		}

		/// <summary>
		/// The row's bars: handed out empty at construction, filled by the analyzer.
		/// </summary>
		public Bars Input { get; private set; }
		public virtual bool CalculateOnBarClose { get; set; }
		public virtual IndicatorBase LeadIndicator { get { return null; } }

		public virtual void Dispose()
		{
		}
	}
}
