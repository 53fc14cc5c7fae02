/*
 * Colors price bars and can plot a stop line on the price panel, with all signal logic held in a
 * native library reached through P/Invoke. Initialize adds a dot plot, obtains a handle for the
 * "VEGA" kind on this instrument and sends twelve settings at indices 0 to 11. OnBarUpdate runs on
 * every tick, sends the current bar, then reads numbered output slots: slot 12 picks a bar color
 * mode, slot 14 gives a direction of 1 or 2, and slot 7 gives the stop price. The showStops
 * setting stays on the C# side and only decides whether that stop is plotted.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Xml.Serialization;
using NinjaTrader.Cbi; 
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using System.Runtime.InteropServices;
#endregion

// This namespace holds all indicators and is required. Do not change it.
namespace NinjaTrader.Indicator
{
  [Description("DRANOVAN Vega Indicator")]

  public class DRANOVAN_Vega : Indicator
  {

    private string err_str = "";
    /// <summary>
    /// Default 0 keeps the stop plot empty; this flag is not among the values sent to the library.
    /// </summary>
    private int showStops = 0;
    private int sigStrength = 2;
    private int momLookBack = 7;
    /// <summary>
    /// Sent as parameter index 2 as a double, so fractional multipliers such as 1.5 reach the
    /// library intact.
    /// </summary>
    private double atrStop = 1.5;
    private int atrLookBack = 7;
    private int boxesBack = 3;
    private int compThreshold = 100;
    /// <summary>
    /// Used as a 1/0 switch; the setter only clamps negatives to 0, so values above 1 also pass
    /// through.
    /// </summary>
    private int Show_LongTrades = 1;
    private int Show_ShortTrades = 1;
    /// <summary>
    /// Sent as index 8; its setter allows values down to -2.
    /// </summary>
    private double ATR_Stops = 1.15;
    private double ATR_Profits = 0;
    private int ATR_Length = 27;
    private int StoponTouch = 1;

    /// <summary>
    /// Holds the library handle; -1 until Initialize succeeds.
    /// </summary>
    private int ind_id = -1;
    private int is_error;
    private string version = "2.2D";

    #region Windows Strings

    [DllImport("DRANOVANIndicators.dll")] static extern int DRANOVAN_IndicatorInit(string tpe, string ind, string sym);
	[DllImport("DRANOVANIndicators.dll")] static extern int DRANOVAN_IndicatorSetBar(int id, int barno, int edate, int etime, double O, double H, double L, double C, double pV, double nV);        
    [DllImport("DRANOVANIndicators.dll")] static extern double DRANOVAN_IndicatorValue(int id, int valid);
    [DllImport("DRANOVANIndicators.dll")] static extern int DRANOVAN_IndicatorSetParameter(int id, int parm, double val);

    #endregion
	#region Initialize
    protected override void Initialize()
    {
    	  Plot	newPlot	= new Plot(Color.FromKnownColor(KnownColor.Magenta), PlotStyle.Dot, "Stop Loss");
		newPlot.Pen.Width	= 0;
		Add(newPlot);
       // With false, OnBarUpdate also runs on each incoming tick, so the same CurrentBar is sent
       // repeatedly with its prices still changing.
       CalculateOnBarClose = false;
       // Draws on the price panel so the stop dots share the price scale.
       Overlay = true;
       PriceTypeSupported = false; 
       ind_id = DRANOVAN_IndicatorInit("NinjaTrader","VEGA",Instrument.FullName);
		if(ind_id < 0)
     	{
		   	#region set error state for indicator and log it
		  	is_error = 1;
		  	err_str = "INDICATOR NOT ENTITLED. For help, please email help@indicators.example";
          	Log(err_str, NinjaTrader.Cbi.LogLevel.Error);
		  	#endregion
		  	// Returning skips the parameter calls when no handle was granted.
		  	return;
		  }
		  // Indices are positional, from sigStrength at 0 to StoponTouch at 11; reordering the
		  // calls changes each setting's meaning in the library.
		  DRANOVAN_IndicatorSetParameter(ind_id, 0, sigStrength);
		  DRANOVAN_IndicatorSetParameter(ind_id, 1, momLookBack);
		  DRANOVAN_IndicatorSetParameter(ind_id, 2, atrStop);
		  DRANOVAN_IndicatorSetParameter(ind_id, 3, atrLookBack);
		  DRANOVAN_IndicatorSetParameter(ind_id, 4, boxesBack);
		  DRANOVAN_IndicatorSetParameter(ind_id, 5, compThreshold);
		  DRANOVAN_IndicatorSetParameter(ind_id, 6, Show_LongTrades);
		  DRANOVAN_IndicatorSetParameter(ind_id, 7, Show_ShortTrades);
		  DRANOVAN_IndicatorSetParameter(ind_id, 8, ATR_Stops);
		  DRANOVAN_IndicatorSetParameter(ind_id, 9, ATR_Profits);
		  DRANOVAN_IndicatorSetParameter(ind_id, 10, ATR_Length);
		  DRANOVAN_IndicatorSetParameter(ind_id, 11, StoponTouch);
        is_error = 0;
    }
    #endregion
	#region OnBarUpdate
    protected override void OnBarUpdate()
    {
    	  
		  System.DateTime dt = Time[0];
		  int etime = dt.Hour*10000+dt.Minute*100+dt.Second; 
		  int edate = dt.Year*10000+dt.Month*100+dt.Day;
          if (DRANOVAN_IndicatorSetBar(ind_id, CurrentBar, edate, etime, Open[0],High[0],Low[0],Close[0],Volume[0],0) < 0)
          	{
		   	#region set error state for indicator and log it
		  	is_error = 1;
		  	err_str = "INDICATOR NOT ENTITLED. For help, please email help@indicators.example";
          	Log(err_str, NinjaTrader.Cbi.LogLevel.Error);
		  	#endregion
		  	// On a negative result the update stops here, so that tick neither colors the bar nor
		  	// sets a stop point.
		  	return;
		  }
          DRANOVAN_IndicatorValue(ind_id, 4);
          DRANOVAN_IndicatorValue(ind_id, 5);
          // Output slot 7 is the stop price plotted below when stops are shown.
          double stopVal = DRANOVAN_IndicatorValue(ind_id, 7);
          DRANOVAN_IndicatorValue(ind_id, 9);
          DRANOVAN_IndicatorValue(ind_id, 10);
          DRANOVAN_IndicatorValue(ind_id, 11);
          // Slot 12 selects the bar color mode used by the chain of checks further down.
          double showColor = DRANOVAN_IndicatorValue(ind_id, 12);
          DRANOVAN_IndicatorValue(ind_id, 13);
          // Slot 14 gives the direction: 1 selects the lime and left-arrow branches, 2 the red and
          // right-arrow branches.
          double color = DRANOVAN_IndicatorValue(ind_id, 14);
          DRANOVAN_IndicatorValue(ind_id, 15);
          // Both arrow values are read on every update, but only the one matching the current
          // direction is copied into its latched field below.
          newLarrowVal = DRANOVAN_IndicatorValue(ind_id, 6);
          newRarrowVal = DRANOVAN_IndicatorValue(ind_id, 8);

        // larrowval keeps the last slot 6 value seen while direction was 1, and rarrowval the last
        // slot 8 value seen while it was 2.
        if (color==1) {
			if (larrowval != newLarrowVal)
				larrowval = newLarrowVal;
         }
         if (color==2) {
			if (rarrowval != newRarrowVal)
				rarrowval = newRarrowVal;
         }
         // Modes map to colors: 1 orange, 2 gray, 3 lime or red by direction, 4 lime, 5 red, 6
         // magenta; any other value leaves BarColor as it was. For example, mode 3 with direction
         // 0 changes nothing.
         if (showColor == 1) {
               BarColor = Color.Orange;
         }
         if (showColor == 2) {
              BarColor = Color.Gray;
         }
         if (showColor == 3) {
         	if (color==1) {
                 BarColor = Color.Lime;
         		}
         	if (color==2) {
                BarColor = Color.Red;
         		}
         }
         if (showColor == 4) {
                BarColor = Color.Lime;
         }
         if (showColor == 5) {
                BarColor = Color.Red;
         }
         if (showColor == 6) {
                BarColor = Color.Magenta;
         }
         // A stop point is set only when SHOW_STOPS is 1 and the mode is not 2, e.g. a gray bar
         // leaves the Stop series unset for that bar.
         if (showColor != 2 && showStops == 1) {
         	    Stop.Set(stopVal);
         }
    }
    #endregion
   #region Plots

    [Browsable(false)]
    [XmlIgnore()]
    public DataSeries Stop
    {
      get { return Values[0]; }
    }
    #endregion
#region properties

    [Description("")]
    [Category("Parameters")]
    public int SIGNALSTRENGTH
    {
      get { return sigStrength; }
      set { sigStrength = Math.Max(1, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int MOMLOOKBACK
    {
      get { return momLookBack; }
      set { momLookBack = Math.Max(1, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public double ATRSTOP
    {
      get { return atrStop; }
      // A negative multiplier is raised to 0, while STOPS_ATR and PROFITS_ATR allow values down to
      // -2.
      set { atrStop = Math.Max(0, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int ATRLOOKBACK
    {
      get { return atrLookBack; }
      set { atrLookBack = Math.Max(1, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int BOXESBACK
    {
      get { return boxesBack; }
      set { boxesBack = Math.Max(1, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int COMPTHRESH
    {
      get { return compThreshold; }
      set { compThreshold = Math.Max(1, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int LONGTRADES_TRUEORFALSE
    {
      get { return Show_LongTrades; }
      set { Show_LongTrades = Math.Max(0, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int SHORTTRADES_TRUEORFALSE
    {
      get { return Show_ShortTrades; }
      set { Show_ShortTrades = Math.Max(0, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int SHOW_STOPS
    {
      // Only 1 turns the stop plot on, since the check below compares against 1 exactly.
      get { return showStops; }
      set { showStops = Math.Max(0, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public double STOPS_ATR
    {
      get { return ATR_Stops; }
      set { ATR_Stops = Math.Max(-2, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public double PROFITS_ATR
    {
      get { return ATR_Profits; }
      set { ATR_Profits = Math.Max(-2, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int ATRLENGTH
    {
      get { return ATR_Length; }
      set { ATR_Length = Math.Max(1, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public int STOPONTOUCH
    {
      get { return StoponTouch; }
      set { StoponTouch = Math.Max(0, value); }
    }
    [Description("")]
    [Category("Parameters")]
    public string VERSION
    {
      // Exposes the version text in the parameter grid; it is never sent to the library.
      get { return version; }
      set {version = value; }
    }
    #endregion
    #region Plot variables
    /// <summary>
    /// Raw arrow values read from slots 6 and 8 on each update, before the direction check.
    /// </summary>
    double newLarrowVal;
    double newRarrowVal;


    /// <summary>
    /// Arrow values kept from the last update whose direction matched; they start at 0.
    /// </summary>
    double larrowval;
    double rarrowval;

    #endregion

  }

}
