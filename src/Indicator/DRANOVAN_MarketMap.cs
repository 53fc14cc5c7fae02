/*
 * Draws a sideways histogram of horizontal lines that start at the Bar1 offset, using bin lengths
 * and colour codes computed by an external native DLL. Initialize gets a handle for "MARKETMAP"
 * and sends NumBins, Bar1 and Bar2 as parameters 0 to 2. OnBarUpdate passes each completed bar to
 * the DLL. Once enough bars exist, it reads the price range and then, for each bin, a length
 * fraction (id 100+i) and a colour code (id 500+i), and redraws one tagged line per bin.
 */
#region
using System;
using System.Drawing;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Cbi;
using System.ComponentModel; // For Description
using System.Drawing.Drawing2D;
using System.Xml.Serialization; // For XmlIgnore
using NinjaTrader.Indicator;
using System.Runtime.InteropServices;
#endregion

namespace NinjaTrader.Indicator
{
	# region DRANOVAN_MarketMap
	[Description("DRANOVAN Market Map Indicator")]
    public class DRANOVAN_MarketMap: Indicator
	{
		#region Variables
		// Wizard generated variables
		private int	bar1 = 50; // Default setting for Bar
		private int	bar2 = 0; // Default setting for Bar
		private string	err_str="";
		private int	ind_id=-1;
		private int	numBins = 50; // Default setting for NumBins
		private string version = "2.2D"; // Default setting for DRANOVANVersion
		// User defined variables (add any user defined variables below)
        int is_error = 0;
        private int volLimit = 7;
	private double netVolUp = 0;
	private double netVolNewBar = 0;
	private bool m_bInit;
	private int activeBar = -1;
        /// <summary>
        /// Last CurrentBar the histogram was drawn for, so OnBarUpdate draws at most once per bar.
        /// </summary>
        private int createdOnBar = -1;
		#endregion
        [DllImport("DRANOVANIndicators.dll")]
        private static extern int DRANOVAN_IndicatorInit(string tpe,string ind,string sym);
        [DllImport("DRANOVANIndicators.dll")]
        private static extern int  DRANOVAN_IndicatorSetBar(int id,int barno, int edate,int etime,double O,double H,double L,double C,double pV,double nV);
        [DllImport("DRANOVANIndicators.dll")]
        private static extern double  DRANOVAN_IndicatorValue(int id,int valid);
        [DllImport("DRANOVANIndicators.dll")]
        private static extern int  DRANOVAN_IndicatorSetParameter(int id,int parm, double val);
        [DllImport("DRANOVANIndicators.dll", EntryPoint = "DRANOVAN_IndicatorSetNoBarCalc")]
        private static extern int  DRANOVAN_IndicatorSetBarNoCalc(int id,int barno, int edate,int etime,double O,double H,double L,double C,double pV,double nV);

		/// <summary>
		/// This method is used to configure the indicator and is called once before any bar data is loaded.
		/// </summary>
		protected override void Initialize()
		{	
		CalculateOnBarClose = true;
		Overlay				= true;
		PriceTypeSupported	= false;

    ind_id=DRANOVAN_IndicatorInit("NinjaTrader","MARKETMAP",Instrument.FullName);
    if( ind_id<0)
      {
	is_error=1;
	err_str="INDICATOR NOT ENTITLED. For help, please email help@vendor.example";
	Log(err_str,LogLevel.Error);
	return;
      }

    // Parameter ids 0, 1 and 2 carry NumBins, Bar1 and Bar2, and they are sent only here. The loop
    // in OnBarUpdate reads NumBins bins, so it relies on the DLL having been given the same count.
    DRANOVAN_IndicatorSetParameter(ind_id,0,NumBins);
    DRANOVAN_IndicatorSetParameter(ind_id,1,Bar1);
    DRANOVAN_IndicatorSetParameter(ind_id,2,Bar2);

    is_error=0;
    }

		/// <summary>
		/// Tells whether CurrentBar is the last bar that will be processed. With
		/// CalculateOnBarClose the forming final bar is not processed, so that bar is Count - 2,
		/// and otherwise it is Count - 1. With Count 500 this gives 498 or 499.
		/// </summary>
		public Boolean LastBarOnChart() {
			if (!CalculateOnBarClose && CurrentBar == (Bars.Count - 1)) {
				return true;
			} else if (CalculateOnBarClose && CurrentBar == (Bars.Count - 2)) {
				return true;
			} else {
				return false;
			}
		}
		/// <summary>
		/// Called on each bar update event (incoming tick)
		/// </summary>
		protected override void OnBarUpdate()
		{
		  activeBar = CurrentBar;
      		  int hour=Time[0].Hour;
		  int min=Time[0].Minute;
		  int sec=Time[0].Second;
		  int etime=hour*10000+min*100+sec;

		  int year=Time[0].Year;
		  int month=Time[0].Month;
		  int day=Time[0].Day;
		  int edate=year*10000+month*100+day;

    // A negative return logs the error and returns before any drawing for this bar.
    if( DRANOVAN_IndicatorSetBar(ind_id,CurrentBar,edate,etime,Open[0],High[0],Low[0],Close[0],
				   Volume[0],0.0)<0)
      {
	is_error=1;
	err_str="INDICATOR NOT ENTITLED. For help, please email help@vendor.example";
	Log(err_str,LogLevel.Error);
	return;
      }

  // Waits until CurrentBar reaches Max(Bar1, Bar2), because both offsets are used as bars-ago
  // positions in DrawLine. The createdOnBar check stops a second redraw for the same bar.
  if( CurrentBar>= Math.Max(Bar1,Bar2) && (createdOnBar != CurrentBar)) {
	createdOnBar = CurrentBar;
    double barMinPrice=DRANOVAN_IndicatorValue(ind_id,0);
    double  barMaxPrice=DRANOVAN_IndicatorValue(ind_id,1);
    // Ids 0 and 1 give the bottom and top price, and each bin gets an equal slice. For example,
    // 100 to 110 with 50 bins gives 0.2, which puts bin i at 100 + 0.2*i and the last bin at
    // 109.8.
    double binHeight=(barMaxPrice-barMinPrice)/NumBins;
    double lineLength = Math.Abs(Bar1-Bar2);
    for (int i=0;i<NumBins; i++) {
      double ival=DRANOVAN_IndicatorValue(ind_id,i+100);
      int colorid=(int)DRANOVAN_IndicatorValue(ind_id,i+500);
      double ypos=barMinPrice+binHeight*i;

      // ival scales the gap between the two offsets. It is cut to whole bars and floored at 1 so
      // every bin draws at least a stub: ival 0.5 with a gap of 49 gives 24 bars.
      double lineLen = (int)(ival*lineLength);
      if (lineLen < 1) {
        lineLen=1;
      }
      int red,green,blue;
      // Code 0 blends from blue to red by ival, so 0.5 gives red 127 and blue 127. Those
      // components stay inside the 0–255 range Color.FromArgb accepts only while ival is between 0
      // and 1. Codes 1 and 2 are fixed green and cyan, and any other code is blue.
      switch(colorid) {
      case 0:
	red=(int)(ival*255);
	green=0;
	blue=(int)((1-ival)*255);
	break;
      case 1:
	red=0;
	green=255;
	blue=0;
	break;
      case 2:
	red=0;
	green=255;
	blue=255;
	break;
      default:
	red=0;
	green=0;
	blue=255;
	break;
      };

      int to;
      int from;
      // Lines always start at Bar1 and extend toward Bar2. With Bar1 50 and Bar2 1, a 24-bar bin
      // runs from 26 to 50 bars ago.
      if (Bar1 < Bar2) {
	to = Bar1 + (int) lineLen;
	from = Bar1;
      } else {
	to = Bar1;
	from = Bar1 - (int) lineLen;
      }
      // Tagging by bin index means each redraw replaces that bin's previous line instead of adding
      // another. autoScale false keeps the lines out of the chart's price scaling.
      DrawLine(i.ToString(), false, from, ypos, to, ypos, Color.FromArgb(red,green,blue), DashStyle.Solid, 1);
    }

    }

}
		#region Properties
		[Description("")]
		[Category("Parameters")]
        public int Bar1
		{
			get { return bar1; }
			set { bar1 = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public int Bar2
		{
			get { return bar2; }
			set { bar2 = Math.Max(1, value); }
		}

		[Description("Number of Histogram Horizontal Lines")]
		[Category("Parameters")]
        public int NumBins
		{
			get { return numBins; }
			// A floor of 1 keeps the binHeight division and the bin loop from working on zero
			// bins.
			set { numBins = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public string vers
		{
			get { return version; }
			set { version = value; }
		}
		#endregion
	}
	#endregion
}
