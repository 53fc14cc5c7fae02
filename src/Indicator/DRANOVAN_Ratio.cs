/*
 * Computes a ratio line and its moving average by handing every bar to a native library through
 * P/Invoke, then plots both in their own panel beside a flat zero line. Initialize registers the
 * three plots, asks the library for a handle for this instrument and sends it the three period
 * settings by parameter index. OnBarUpdate packs each closed bar's time stamp, sends it with the
 * bar's prices and volume to that handle, and reads back output slots 0 and 1. The handle kept in
 * ind_id is the state both methods share.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using NinjaTrader.Cbi; 
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

// This namespace holds all indicators and is required. Do not change it.
namespace NinjaTrader.Indicator
{
    [Description("Example Analytics Ratio indicator")]
    public class DRANOVAN_Ratio : Indicator
    {
      /// <summary>
      /// Default period sent to the library as parameter index 1.
      /// </summary>
      private int avgBars = 3;
      private string err_str = "";
  			
      /// <summary>
      /// Starts at -1 and is replaced by the handle from DRANOVAN_IndicatorInit; a negative handle
      /// is treated as a refusal.
      /// </summary>
      private int ind_id = -1;
      /// <summary>
      /// Set to 1 after a negative result from the library and to 0 once setup finishes.
      /// </summary>
      private int is_error;
  		
      private int mABars = 3;
      private int rangeBars = 10;
      private string version = "2.2D";
          
      #region Windows Strings

      [DllImport("DRANOVANIndicators.dll")] static extern int DRANOVAN_IndicatorInit(string tpe, string ind, string sym);
	  [DllImport("DRANOVANIndicators.dll")] static extern int DRANOVAN_IndicatorSetBar(int id, int barno, int edate, int etime, double O, double H, double L, double C, double pV, double nV);
	  [DllImport("DRANOVANIndicators.dll")] static extern int DRANOVAN_IndicatorSetParameter(int id, int parm, double val);
	  [DllImport("DRANOVANIndicators.dll")] static extern double DRANOVAN_IndicatorValue(int id, int valid);
      #endregion
	  #region Initialize
	  protected override void Initialize()
      {
  		
		Add(new Plot(Color.FromKnownColor(KnownColor.Crimson), PlotStyle.Line, "Ratio"));
        Add(new Plot(Color.FromKnownColor(KnownColor.DodgerBlue), PlotStyle.Line,  "MA"));
        Add(new Plot(Color.FromKnownColor(KnownColor.Yellow), PlotStyle.Line,  "Zero"));
        // OnBarUpdate runs once per completed bar, so Time[0] and the prices at index 0 belong to
        // the bar that just closed.
        CalculateOnBarClose = true;
        Overlay		= false;
		PriceTypeSupported	= false;
       // The handle is requested with the platform name, the indicator kind and the instrument's
       // full name.
       ind_id = DRANOVAN_IndicatorInit("NinjaTrader","RATIO",Instrument.FullName);
		if(ind_id < 0)
     	{
		   	#region set error state for indicator and log it
		  	is_error = 1;
		  	err_str = "INDICATOR NOT ENTITLED. For help, please email help@indicators.example";
          	Log(err_str, NinjaTrader.Cbi.LogLevel.Error);
		  	#endregion
		  	// Returning here skips the parameter calls, because there is no valid handle to send
		  	// them to.
		  	return;
		  }
		  // Parameter indices are positional: RangeBars is index 0, AvgBars 1 and MABars 2, so
		  // swapping these lines changes what the library receives.
		  DRANOVAN_IndicatorSetParameter(ind_id, 0, RangeBars);
		  DRANOVAN_IndicatorSetParameter(ind_id, 1, AvgBars);
		  DRANOVAN_IndicatorSetParameter(ind_id, 2, MABars);
        is_error = 0;
      }
      #endregion
	  #region OnBarUpdate
	  protected override void OnBarUpdate()
      {
		 // Records the index of the most recent bar processed; the field starts at -1 before any
		 // bar arrives.
		 activeBar = CurrentBar;
		
		  System.DateTime dt = Time[0];
		  // Time is packed as HHMMSS, e.g. 14:05:09 gives 14*10000+5*100+9 = 140509; the date
		  // below uses the same digit packing with the year first.
		  int etime = dt.Hour*10000+dt.Minute*100+dt.Second; 
		  int edate = dt.Year*10000+dt.Month*100+dt.Day;
          // Volume goes in as pV and nV is always 0; a negative result logs the message again for
          // that bar.
          if (DRANOVAN_IndicatorSetBar(ind_id, CurrentBar, edate, etime, Open[0],High[0],Low[0],Close[0],Volume[0],0) < 0)
          	{
		   	#region set error state for indicator and log it
			  is_error = 1;
			err_str = "INDICATOR NOT ENTITLED. For help, please email help@indicators.example";
          	Log(err_str, NinjaTrader.Cbi.LogLevel.Error);
		  	#endregion
		  }
           // Output slot 0 feeds the Ratio plot and slot 1 the MA plot, while ZZ is set to 0 on
           // every bar as a reference line.
           Ratio.Set(DRANOVAN_IndicatorValue(ind_id, 0));
           MA.Set(DRANOVAN_IndicatorValue(ind_id,1));
           ZZ.Set(0);
      }
      #endregion
	  #region properties
      [Description("")]
      [Category("Parameters")]
      public int AvgBars
      {
        get { return avgBars; }
        // Values below 1 are raised to 1, e.g. 0 or -5 become 1; MABars and RangeBars apply the
        // same floor.
        set { avgBars = Math.Max(1, value); }
      }
      [Browsable(false)]
      [XmlIgnore()]
      public DataSeries MA
      {
        get { return Values[1]; }
      }


      [Description("")]
      [Category("Parameters")]
      public int MABars
      {
        get { return mABars; }
        set { mABars = Math.Max(1, value); }
      }
      [Description("")]
      [Category("Parameters")]
      public int RangeBars
      {
        get { return rangeBars; }
        set { rangeBars = Math.Max(1, value); }
      }
      [Description("")]
      [Category("Parameters")]
      public string vers
      {
        // Exposes the version text in the parameter grid; it is never sent to the library.
        get { return version; }
        set {version = value; }
      }


      #region Plots
      [Browsable(false)]
      [XmlIgnore()]
      public DataSeries Ratio
      {
        get { return Values[0]; }
      }
      [Browsable(false)]
      [XmlIgnore()]
      public DataSeries ZZ
      {
        get { return Values[2]; }
      }
      #endregion

      #endregion
	
		int activeBar = -1;

    }
}
