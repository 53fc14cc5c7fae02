/*
 * Feeds each completed bar's time, prices and volume to an external native DLL and draws ten
 * price-level lines that the DLL returns: three R, three S and four C series. Initialize registers
 * the plots and gets a handle from the native init call for "FLOATPCL" and the instrument's full
 * name. It then sends Length and MinSignal_123 as parameters 0 and 1. OnBarUpdate sends the bar
 * under that handle and reads one value id for each enabled plot. The handle in ind_id is the
 * state both methods share, so Initialize has to run before any bar is sent.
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
	# region DRANOVAN_FloatPCL
    [Description("DRANOVAN Floating PCL indicator")]
    public class DRANOVAN_FloatPCL: Indicator
	{
		#region Variables
		// Wizard generated variables
		private string  err_str="";
    	/// <summary>
    	/// Handle returned by the native init call. It stays negative if init fails, and every
    	/// later native call passes it back so the DLL can tell which instance the bars and values
    	/// belong to.
    	/// </summary>
    	private int	ind_id=-1;
        private int		length = 8; // Default setting for Length
        private int		minSignal_123 = 1; // Default setting for MinSignal
        /// <summary>
        /// Each Plot flag only decides whether OnBarUpdate sets that series on a bar. The plot
        /// itself is registered in Initialize either way.
        /// </summary>
        private bool	plotC1 = true; // Default setting for PlotC1
        private bool	plotC2 = true; // Default setting for PlotC2
        private bool	plotC3 = true; // Default setting for PlotC3
        private bool	plotC4 = true; // Default setting for PlotC4
        private bool	plotR1 = true; // Default setting for PlotR1
        private bool	plotR2 = true; // Default setting for PlotR2
        private bool	plotR3 = true; // Default setting for PlotR3
        private bool	plotS1 = true; // Default setting for PlotS1
        private bool	plotS2 = true; // Default setting for PlotS2
        private bool	plotS3 = true; // Default setting for PlotS3
        private string	version="2.2D"; // Default setting for DRANOVANVersion
		// User defined variables (add any user defined variables below)
        int is_error = 0;
        private int volLimit = 7;
        static int barcnt2 = 0;
	private double netVolUp = 0;
	private double netVolNewBar = 0;
	private bool m_bInit;
	private int activeBar = -1;
		#endregion
        /// <summary>
        /// Native imports. Callers treat a negative int return as failure, and IndicatorValue
        /// returns one double for each numeric value id.
        /// </summary>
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
            // Values[0..9] follow this Add order: R1, R2, R3, S1, S2, S3, C1, C2, C3, C4. The
            // series properties below index Values by that order, so reordering these lines means
            // renumbering them too.
            Add(new Plot(Color.FromKnownColor(KnownColor.Red), PlotStyle.Line	, "R1")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Blue), PlotStyle.Line	, "R2")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Green), PlotStyle.Line	, "R3")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Red), PlotStyle.Line	, "S1")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Blue), PlotStyle.Line	, "S2")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Green), PlotStyle.Line	, "S3")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Yellow), PlotStyle.Line	, "C1")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Cyan), PlotStyle.Line	, "C2")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Cyan), PlotStyle.Line	, "C3")); 
            Add(new Plot(Color.FromKnownColor(KnownColor.Cyan), PlotStyle.Line	, "C4")); 
		// With CalculateOnBarClose true, OnBarUpdate runs once per completed bar, so the DLL gets
		// each bar once with final prices and not on every tick.
		CalculateOnBarClose = true;
		Overlay				= true;
		PriceTypeSupported	= false;

    // Passes the host name, the indicator name and the instrument's full name. A negative result
    // means no handle was given.
    ind_id=DRANOVAN_IndicatorInit("NinjaTrader","FLOATPCL",Instrument.FullName);
    // On a negative handle the error is logged and no parameters are sent, and ind_id keeps the
    // negative value.
    if( ind_id<0)
      {
	is_error=1;
	err_str="INDICATOR NOT ENTITLED. For help, please email help@vendor.example";
	Log(err_str,LogLevel.Error);
	return;
      }

    // Parameters go out only here, by numeric id (0 = Length, 1 = MinSignal_123). The property
    // setters never call the DLL, and both clamp to at least 1, so neither value reaches the DLL
    // as zero or negative.
    DRANOVAN_IndicatorSetParameter(ind_id,0,Length);
    DRANOVAN_IndicatorSetParameter(ind_id,1,MinSignal_123);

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
		  // Bar time packed as HHMMSS in one int. For example, 9:30:05 gives 9*10000 + 30*100 + 5
		  // = 93005, and a one-digit hour gets no leading zero.
		  int etime=hour*10000+min*100+sec;

		  int year=Time[0].Year;
		  int month=Time[0].Month;
		  int day=Time[0].Day;
		  // Bar date packed the same way as YYYYMMDD: month 3, day 7 add 3*100 + 7 = 307 to
		  // year*10000.
		  int edate=year*10000+month*100+day;


    // Sends bar number, date, time, OHLC and Volume as pV, with nV fixed at 0.0. A negative return
    // logs the error, and the values below are still read and plotted for this bar.
    if( DRANOVAN_IndicatorSetBar(ind_id,CurrentBar,edate,etime,Open[0],High[0],Low[0],Close[0],
				   Volume[0],0.0)<0)
      {
	is_error=1;
	err_str="INDICATOR NOT ENTITLED. For help, please email help@vendor.example";
	Log(err_str,LogLevel.Error);

      }

    // Value ids do not follow plot order. R1..R3 read ids 7, 8, 9, S1..S3 read ids 2, 1, 0 in
    // reverse, and C1..C4 read ids 3..6. A flag that is off leaves that series without a value for
    // this bar.
    if( PlotR1)
      R1.Set(DRANOVAN_IndicatorValue(ind_id,7));
    if( PlotR2)
      R2.Set(DRANOVAN_IndicatorValue(ind_id,8));
    if( PlotR3)
      R3.Set(DRANOVAN_IndicatorValue(ind_id,9));
    if( PlotS1)
     S1.Set(DRANOVAN_IndicatorValue(ind_id,2));
    if( PlotS2)
    S2.Set(DRANOVAN_IndicatorValue(ind_id,1));
    if( PlotS3)
     S3.Set(DRANOVAN_IndicatorValue(ind_id,0));
    if( PlotC1)
    C1.Set(DRANOVAN_IndicatorValue(ind_id,3));
    if( PlotC2)
    C2.Set(DRANOVAN_IndicatorValue(ind_id,4));
    if( PlotC3)
    C3.Set(DRANOVAN_IndicatorValue(ind_id,5));
    if( PlotC4)
    C4.Set(DRANOVAN_IndicatorValue(ind_id,6));

    }
		#region Properties
		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries C1
		{
			// C1..C4 sit in the last four plot slots, 6..9, matching the order they are added in
			// Initialize.
			get { return Values[6]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries C2
		{
			get { return Values[7]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries C3
		{
			get { return Values[8]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries C4
		{
			get { return Values[9]; }
		}

		[Description("")]
		[Category("Parameters")]
        public int Length
		{
			get { return length; }
			set { length = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public int MinSignal_123
		{
			get { return minSignal_123; }
			set { minSignal_123 = Math.Max(1, value); }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotC1
		{
			get { return plotC1; }
			set { plotC1 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotC2
		{
			get { return plotC2; }
			set { plotC2 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotC3
		{
			get { return plotC3; }
			set { plotC3 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotC4
		{
			get { return plotC4; }
			set { plotC4 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotR1
		{
			get { return plotR1; }
			set { plotR1 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotR2
		{
			get { return plotR2; }
			set { plotR2 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotR3
		{
			get { return plotR3; }
			set { plotR3 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotS1
		{
			get { return plotS1; }
			set { plotS1 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotS2
		{
			get { return plotS2; }
			set { plotS2 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public bool PlotS3
		{
			get { return plotS3; }
			set { plotS3 = value; }
		}

		[Description("")]
		[Category("Parameters")]
        public string vers
		{
			// vers only stores text and is never sent to the native DLL.
			get { return version; }
			set { version = value; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries R1
		{
			// R1..S3 sit in slots 0..5 in the same order their plots are added.
			get { return Values[0]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries R2
		{
			get { return Values[1]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries R3
		{
			get { return Values[2]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries S1
		{
			get { return Values[3]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries S2
		{
			get { return Values[4]; }
		}

		[Browsable(false)]
		[XmlIgnore()]
		public DataSeries S3
		{
			get { return Values[5]; }
		}
		#endregion
	}
	#endregion
}
