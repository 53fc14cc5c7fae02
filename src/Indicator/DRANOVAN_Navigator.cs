/*
 * Plots a value computed by an external native DLL in its own panel. Its bars are coloured by
 * direction and sign, and dots show whether it is at or above its average and whether a sideways
 * flag is set. Initialize registers ten plots, gets a handle for "COMBO" and sends eight numeric
 * parameters. OnBarUpdate passes each completed bar and reads the main value (id 0), its average
 * (id 1), a sideways flag (id 2) and a highlight flag (id 3), then sets one series in each group.
 * lastPtsiValue carries the previous bar's main value so the bar colour can follow its direction.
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
	# region DRANOVAN_Navigator
	[Description("DRANOVAN Navigator indicator")]
    public class DRANOVAN_Navigator: Indicator
	{
		#region Variables
		// Wizard generated variables
		private string  err_str="";
    	private int	ind_id=-1;
        private int		mABars = 5; // Default setting for MABars
        private int		pLen = 30; // Default setting for PLen
        private int		raw = 25; // Default setting for Raw
        private double	sATRs = 1.5; // Default setting for SATRs
        private double	sDevs = 2.0; // Default setting for SDevs
        private int		sLength = 10; // Default setting for SLength
        private int		smoothed = 13; // Default setting for Smoothed
        private string	version="2.2D"; // Default setting for DRANOVANVersion
		// User defined variables (add any user defined variables below)
        int is_error = 0;
        private int volLimit = 7;
        /// <summary>
        /// Main value from the previous bar. It starts at 0.0, so the first bar's direction is
        /// judged against zero.
        /// </summary>
        double lastPtsiValue = 0.0;
        static int barcnt4 = 0;
	private bool m_bInit;
	private double netVolUp = 0;
	private double netVolNewBar = 0;
	private int activeBar = -1;

		#endregion
        [DllImport("DRANOVANIndicators.dll")]
        private static extern int DRANOVAN_IndicatorInit(string tpe,string ind,string sym);
        [DllImport("DRANOVANIndicators.dll")]
        private static extern int  DRANOVAN_IndicatorSetBar(int id,int barno, int edate,int etime,double O,double H,double L,double C,double pV,double nV);
        [DllImport("DRANOVANIndicators.dll")]
        private static extern double  DRANOVAN_IndicatorValue(int id,int valid);
        [DllImport("DRANOVANIndicators.dll")]
        private static extern int  DRANOVAN_IndicatorSetParameter(int id,int parm, double val);

		/// <summary>
		/// This method is used to configure the indicator and is called once before any bar data is loaded.
		/// </summary>
		protected override void Initialize()
		{	
		  // These locals share names with the DataSeries properties below, and inside Initialize
		  // the names refer to the Plot objects.
		  Plot Sideways			= new Plot(Color.FromKnownColor(KnownColor.Yellow),	PlotStyle.Dot, "Sideways");
		  Plot NotSideways 	= new Plot(Color.FromKnownColor(KnownColor.Cyan),	PlotStyle.Dot, "NotSideways");
		  Plot AboveMA			= new Plot(Color.FromKnownColor(KnownColor.Green),	PlotStyle.Dot, "AboveMA");
		  Plot BelowMA 		= new Plot(Color.FromKnownColor(KnownColor.Red),	PlotStyle.Dot, "BelowMA");
		  Plot MA_line 			= new Plot(Color.FromKnownColor(KnownColor.Blue),	PlotStyle.Line, "MA");

		  Plot PosAbove			= new Plot(Color.FromKnownColor(KnownColor.LightGreen),	PlotStyle.Bar, "PosAbove");
		  Plot NegAbove			= new Plot(Color.FromKnownColor(KnownColor.DarkGreen),	PlotStyle.Bar, "NegAbove");
		  Plot PosBelow			= new Plot(Color.FromKnownColor(KnownColor.DarkRed),	PlotStyle.Bar, "PosBelow");
		  Plot NegBelow 		= new Plot(Color.FromKnownColor(KnownColor.Red),	PlotStyle.Bar, "NegBelow");
		  Plot Magenta_bar		= new Plot(Color.FromKnownColor(KnownColor.Magenta),PlotStyle.Bar, "Magenta");
		  Sideways.Pen.Width=2;
		  NotSideways.Pen.Width=2;
		  AboveMA.Pen.Width=2;
		  BelowMA.Pen.Width=2;
		  MA_line.Pen.Width=2;
		  
		  PosAbove.Pen.Width=5;
		  NegAbove.Pen.Width=5;
		  PosBelow.Pen.Width=5;
		  NegBelow.Pen.Width=5;
		  Magenta_bar.Pen.Width=5;

            // This Add order fixes the Values indices: 0 Sideways, 1 NotSideways, 2 AboveMA, 3
            // BelowMA, 4 MA, 5 PosAbove, 6 NegAbove, 7 PosBelow, 8 NegBelow, 9 Magenta. The
            // properties below rely on this order.
            Add(Sideways); 
            Add(NotSideways); 
            Add(AboveMA); 
		    Add(BelowMA); 
            Add(MA_line); 
            Add(PosAbove); 
            Add(NegAbove); 
            Add(PosBelow); 
            Add(NegBelow); 
            Add(Magenta_bar);
		CalculateOnBarClose = true;
		// Overlay false puts these plots in a separate panel instead of over the price bars.
		Overlay				= false;
		PriceTypeSupported	= false;

    ind_id=DRANOVAN_IndicatorInit("NinjaTrader","COMBO",Instrument.FullName);
    if( ind_id<0)
      {
	is_error=1;
	err_str="INDICATOR NOT ENTITLED. For help, please email help@vendor.example";
	Log(err_str,LogLevel.Error);
	return;
      }



    // Parameter ids 0 to 7 carry, in order, Raw, Smoothed, a fixed 1.0, MABars, SLength, SDevs,
    // SATRs and PLen. They are sent only during Initialize, and the setters never call the DLL.
    DRANOVAN_IndicatorSetParameter(ind_id,0,Raw);
    DRANOVAN_IndicatorSetParameter(ind_id,1,Smoothed);
    DRANOVAN_IndicatorSetParameter(ind_id,2,1.0);
    DRANOVAN_IndicatorSetParameter(ind_id,3,MABars);
    DRANOVAN_IndicatorSetParameter(ind_id,4,SLength);
    DRANOVAN_IndicatorSetParameter(ind_id,5,SDevs);
    DRANOVAN_IndicatorSetParameter(ind_id,6,SATRs);
    DRANOVAN_IndicatorSetParameter(ind_id,7,PLen);
		 
    is_error=0;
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

    

    // A negative return logs the error, and the values are still read and plotted for this bar.
    if( DRANOVAN_IndicatorSetBar(ind_id,CurrentBar,edate,etime,Open[0],High[0],Low[0],Close[0],
				   Volume[0],0.0)<0)
      {
	is_error=1;
	err_str="INDICATOR NOT ENTITLED. For help, please email help@vendor.example";
	Log(err_str,LogLevel.Error);
      }

    double ptsiValue=DRANOVAN_IndicatorValue(ind_id,0);
    double matsiValue=DRANOVAN_IndicatorValue(ind_id,1);
    double sidewaysValue=DRANOVAN_IndicatorValue(ind_id,2);

    // Exactly one of the five bar series gets a value on each bar, and a non-zero id 3 takes
    // priority. Otherwise direction and sign decide: 0.4 then 0.6 gives PosAbove, 0.6 then 0.5
    // gives NegAbove, and -0.5 then -0.3 gives PosBelow. Everything else goes to NegBelow,
    // including a value equal to the previous one or exactly 0.
    if( DRANOVAN_IndicatorValue(ind_id,3) != 0.0)
      Magenta.Set(ptsiValue);
    else if( (ptsiValue > lastPtsiValue)  && (ptsiValue > 0.0))
      PosAbove.Set(ptsiValue);
    else if( (ptsiValue < lastPtsiValue)  && (ptsiValue > 0.0))
      NegAbove.Set(ptsiValue);
    else if( (ptsiValue > lastPtsiValue)  && (ptsiValue < 0.0))
      PosBelow.Set(ptsiValue);
    else
      NegBelow.Set(ptsiValue);

    MA.Set(matsiValue);
    // A value equal to its average counts as above and sets AboveMA.
    if( ptsiValue >= matsiValue)
      AboveMA.Set(ptsiValue);
    else 
      BelowMA.Set(ptsiValue);
    // Both sideways series are set at 0, so they form a row of dots along the zero line, coloured
    // by the flag.
    if( sidewaysValue != 0.0)
      Sideways.Set(0.0);
    else 
      NotSideways.Set(0.0);

    

    // Saved last, so the next bar compares against this bar's value.
    lastPtsiValue = ptsiValue;

}

		#region Properties
		/// <summary>
		/// Each Values index here has to match the Add order in Initialize.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries AboveMA
		{
			get { return Values[2]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries BelowMA
		{
			get { return Values[3]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries MA
		{
			get { return Values[4]; }
		}

		[Description("")]
		[Category("Parameters")]
        public int MABars
		{
			get { return mABars; }
			set { mABars = Math.Max(1, value); }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries Magenta
		{
			get { return Values[9]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries NegAbove
		{
			get { return Values[6]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries NegBelow
		{
			get { return Values[8]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries NotSideways
		{
			get { return Values[1]; }
		}

		[Description("")]
		[Category("Parameters")]
        public int PLen
		{
			get { return pLen; }
			set { pLen = Math.Max(1, value); }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries PosAbove
		{
			get { return Values[5]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries PosBelow
		{
			get { return Values[7]; }
		}

		[Description("")]
		[Category("Parameters")]
        public int Raw
		{
			get { return raw; }
			set { raw = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public double SATRs
		{
			get { return sATRs; }
			// Floored at 0.001 instead of 1, so zero and negative inputs become 0.001 while
			// fractions such as 1.5 pass through unchanged.
			set { sATRs = Math.Max(.001, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public double SDevs
		{
			get { return sDevs; }
			set { sDevs = Math.Max(.001, value); }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries Sideways
		{
			get { return Values[0]; }
		}

		[Description("")]
		[Category("Parameters")]
        public int SLength
		{
			get { return sLength; }
			set { sLength = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public int Smoothed
		{
			get { return smoothed; }
			set { smoothed = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public string vers
		{
			get { return version; }
			// vers only stores text and is never sent to the native DLL.
			set { version = value; }
		}
		#endregion
	}
	#endregion
}
