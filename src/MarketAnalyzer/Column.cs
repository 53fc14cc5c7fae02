#region Using declarations
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Gui.Design;
using NinjaTrader.Indicator;
#endregion

namespace NinjaTrader.MarketAnalyzer
{
	public class Column : ColumnBase
	{
		private NinjaTrader.Indicator.ADX _indicator = new NinjaTrader.Indicator.ADX();
		#region Initialize connector
		public Column()
		{
			// Shares the column's input series with the wrapped ADX.
			_indicator.Input = Input;
		}
		#endregion
		#region Indicator

		/// <summary>
		/// Calculates the ADX as defined by Welles Wilder and outlined in the book "Commodity Trade Systems".
		/// The ADX is a trend strength indicator used to gauge the strength of a current trend.  The value
		/// of the ADX has no relationship to trend direction.  The ADX is increasing during trending
		/// markets and decreasing factors in trading ranges.
		/// </summary>
		[WizardCondition("Indicator")]
		public NinjaTrader.Indicator.ADX ADX(int period)
		{
			return _indicator.ADX(Input, period);
		}

		/// <summary>
		/// Calculates the ADX as defined by Welles Wilder and outlined in the book "Commodity Trade Systems".
		/// The ADX is a trend strength indicator used to gauge the strength of a current trend.  The value
		/// of the ADX has no relationship to trend direction.  The ADX is increasing during trending
		/// markets and decreasing factors in trading ranges.
		/// </summary>
		public NinjaTrader.Indicator.ADX ADX(IDataSeries input, int period)
		{
			return _indicator.ADX(input, period);
		}
		#endregion
		#region Miscellaneous
        #region Dispose
		public override void Dispose()
		{
			// The wrapped ADX is disposed first, then the column's own resources through the base
			// class.
			_indicator.Dispose();
			base.Dispose();
		}
        #endregion
		#endregion
		#region Properties
        #region CalculateOnBarClose
		public override bool CalculateOnBarClose 
		{ 
			get { return base.CalculateOnBarClose; }
			// Setting this also sets the wrapped ADX, so both recalculate on the same schedule,
			// either at bar close or on every tick.
			set { base.CalculateOnBarClose = _indicator.CalculateOnBarClose = value; }
		}
        #endregion
        #region LeadIndicator
		/// <summary>
		/// The analyzer reads the wrapped ADX through this property.
		/// </summary>
		public override IndicatorBase LeadIndicator { get { return _indicator; } }
		#endregion
		#endregion
	}
}
