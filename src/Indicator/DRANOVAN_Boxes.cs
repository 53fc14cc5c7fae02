#region Using declarations
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
#endregion

  // This namespace holds all indicators and is required. Do not change it.
namespace NinjaTrader.Indicator
{
    /// <summary>
    /// Overlay that feeds each bar to the native library and plots the box top, centre and bottom
    /// it returns, plus optional scanner levels.
    /// </summary>
    [Description("DRANOVAN Boxes Indicator")]
    public class DRANOVAN_Boxes : Indicator
    {
			#region Import
				///<summary>
				/// intialize indicator
				/// </summary>
				/// <param name="tpe">type of indicator i.e. DRANOVANWizard</param>
				/// <param name="ind">name of indicator i.e. GAPTREND</param>
				/// <param name="sym">symbol to like S&amp;P 500 Index</param>
				/// <returns>ID or -1 if error</returns>
				[DllImport("JalraRix.dll")]
				extern static int DRANOVAN_IndicatorInit(
					string tpe,
					string ind,
					string sym
				);

				///<summary>
				/// set a data point at bar number barno with date and time, etc
				/// </summary>
				/// <param name="id">the id of the indicator</param>
				/// <param name="barno">the bar number</param>
				/// <param name="edate">the encoded date</param>
				/// <param name="etime">the encoded time</param>
				/// <param name="O">the Open</param>
				/// <param name="H">the High</param>
				/// <param name="L">the Low</param>
				/// <param name="C">the Close</param>
				/// <param name="pV">Previous V value</param>
				/// <param name="nV">New V value</param>
				/// <returns>-1 if error, otherwise 0</returns>
				[DllImport("JalraRix.dll")]
				extern static int DRANOVAN_IndicatorSetBar(
				 int id,
				 int barno,
				 int edate,
				 int etime,
				 double O,
				 double H,
				 double L,
				 double C,
				 double pV,
				 double nV
				);
				///<summary>
				/// Returns the indicator value for the specified index and id
				/// </summary>
				/// <param name="id">the id of the indicator</param>
				/// <param name="valid">the index of the value you want to view</param>
				/// <returns>the value that was requested </returns>
				[DllImport("JalraRix.dll")]
				extern static double DRANOVAN_IndicatorValue(
					int id,
					int valid
				);

				///<summary>
				/// set a parameter value for an indicator (see indicator for specific parameters)
				/// </summary>
				/// <param name="id">the id of the indicator</param>
				/// <param name="parm">the id of the parameter that we wish to set</param>
				/// <param name="val">the value to set it to</param>
				/// <returns>the value that was requested </returns>
				[DllImport("JalraRix.dll")]
				extern static int DRANOVAN_IndicatorSetParameter(
					int id,
					int parm,
					double val
				);
			#endregion

			#region Methods
				protected override void Initialize()
				{
					// Plot(color, style, label)
					Plot myPlotA = new Plot(Color.FromKnownColor(KnownColor.Red),    PlotStyle.Hash,  "Top");
					Plot myPlotB = new Plot(Color.FromKnownColor(KnownColor.Cyan),   PlotStyle.Hash,  "Ctr");
					Plot myPlotC = new Plot(Color.FromKnownColor(KnownColor.Lime),    PlotStyle.Hash,  "Bot");
					Plot myPlotD = new Plot(Color.FromKnownColor(KnownColor.Pink),   PlotStyle.Hash,  "ScanTop");
					Plot myPlotE = new Plot(Color.FromKnownColor(KnownColor.BlueViolet),   PlotStyle.Hash,  "ScanCtr");
					Plot myPlotF = new Plot(Color.FromKnownColor(KnownColor.LightGreen),   PlotStyle.Hash,  "ScanBot");

					// make the lines look better
					myPlotA.Pen.Width = 2;
					myPlotB.Pen.Width = 2;
					myPlotC.Pen.Width = 2;
					myPlotD.Pen.Width = 2;
					myPlotE.Pen.Width = 2;
					myPlotF.Pen.Width = 2;

					Add(myPlotA);
					Add(myPlotB);
					Add(myPlotC);
					Add(myPlotD);
					Add(myPlotE);
					Add(myPlotF);
					// Set per tick because the native state is updated again on every incoming
					// tick of the current bar.
					CalculateOnBarClose = false; // calculate on every incoming tick
					Overlay = true;				  // over-lays indicator
					PriceTypeSupported = false;

					// The native handle is requested per instrument; a negative id marks the
					// instance as failed, and the error is then logged on every bar.
					ind_id = DRANOVAN_IndicatorInit("NinjaTrader", "SWINGRSI", Instrument.MasterInstrument.Name);
					if(ind_id < 0)
					{
						is_error = 1;
						err_str = "INDICATOR NOT ENTITLED. For help, please email help@support.example";
						Log(err_str, LogLevel.Error);
					}
					else
					{
						// Parameter ids 0 to 2 take length, minSignal_123 and mapLength in that
						// order, which differs from the property declaration order.
						DRANOVAN_IndicatorSetParameter(ind_id, 0, length);
						DRANOVAN_IndicatorSetParameter(ind_id, 1, minSignal_123);
						DRANOVAN_IndicatorSetParameter(ind_id, 2, mapLength);

						// Scanner parameters are sent only for weekly, daily, 240-minute and
						// 60-minute bars; on any other period no values are sent for parameters 3
						// and 4.
						if(scannerLevels == 1)
						{
							// weekly and daily scanners
							if(BarsPeriod.Id == PeriodType.Week && BarsPeriod.Value == 1)
							{
								DRANOVAN_IndicatorSetParameter(ind_id, 3, 1.0);
								DRANOVAN_IndicatorSetParameter(ind_id, 4, 1.0);
							}
							else
							if(BarsPeriod.Id == PeriodType.Day && BarsPeriod.Value == 1)
							{
								DRANOVAN_IndicatorSetParameter(ind_id, 3, 1.0);
								DRANOVAN_IndicatorSetParameter(ind_id, 4, 2.0);
							}
							else
							// 240 and 60 minute scanners
							if(BarsPeriod.Id == PeriodType.Minute && BarsPeriod.Value == 240)
							{
								DRANOVAN_IndicatorSetParameter(ind_id, 3, 1.0);
								DRANOVAN_IndicatorSetParameter(ind_id, 4, 3.0);
							}
							else
							if(BarsPeriod.Id == PeriodType.Minute && BarsPeriod.Value == 60)
							{
								DRANOVAN_IndicatorSetParameter(ind_id, 3, 1.0);
								DRANOVAN_IndicatorSetParameter(ind_id, 4, 4.0);
							}

						}
						is_error = 0;
					}
				}

        /// <summary>
        /// Holds the last processed bar index; it is written on each update.
        /// </summary>
        int activeBar = -1;

				protected override void OnBarUpdate()
				{
					if(is_error==1)
					{
						Log(err_str, LogLevel.Error);
						// The error text is placed at High[-1], a reference one bar ahead of the
						// current one.
						DrawText("DRANOVANErr", err_str, 0, High[-1], Color.Black);
					}

					activeBar = CurrentBar;

					DateTime t = Time[0];
					// Time and date are packed as decimal digits, e.g. 14:05:09 on 2 March 2021
					// gives itime 140509 and idate 20210302.
					int itime = t.Hour*10000+t.Minute*100+t.Second;
					int idate = t.Year*10000 + t.Month*100 + t.Day;

      		// The bar is sent even when initialisation failed, using id -1, so the native call
      		// itself reports the failure.
      		if(DRANOVAN_IndicatorSetBar(ind_id, CurrentBar, idate, itime, 
							Open[0], High[0], Low[0], Close[0],
							Volume[0], 0
					) < 0)
					{
						is_error = 1;
						err_str = "INDICATOR NOT ENTITLED. For help, please email help@support.example";
						Log(err_str, LogLevel.Error);
					}

					// Native value ids run from bottom upward: 0 bottom, 1 centre, 2 top; scanner
					// levels use 4 to 6 in the same order.
					Top.Set(DRANOVAN_IndicatorValue(ind_id, 2));
					Ctr.Set(DRANOVAN_IndicatorValue(ind_id, 1));
					Bot.Set(DRANOVAN_IndicatorValue(ind_id, 0));
					if(scannerLevels == 1)
					{
						double scannerBars = DRANOVAN_IndicatorValue(ind_id, 3);
						// Value 3 gives the count of final bars that receive scanner levels; e.g.
						// with 500 bars and 20, only bars 480 onward are set, and zero or less
						// sets none.
						if(scannerBars > 0 && CurrentBar >= (Bars.Count-scannerBars))
						{
							ScanTop.Set(DRANOVAN_IndicatorValue(ind_id, 6));
							ScanCtr.Set(DRANOVAN_IndicatorValue(ind_id, 5));
							ScanBot.Set(DRANOVAN_IndicatorValue(ind_id, 4));
						}
					}
				}
				string err_str="";
			#endregion

			#region Properties
				[Browsable(false)]
				[XmlIgnore()]
				public DataSeries ScanBot
				{
					// Values indices follow the order plots are added in Initialize: 0 Top through
					// 5 ScanBot.
					get { return Values[5]; }
				}

				[Browsable(false)]
				[XmlIgnore()]
				public DataSeries ScanCtr
				{
					get { return Values[4]; }
				}

				[Browsable(false)]
				[XmlIgnore()]
				public DataSeries ScanTop
				{
					get { return Values[3]; }
				}

				[Browsable(false)]
				[XmlIgnore()]
				public DataSeries Bot
				{
					get { return Values[2]; }
				}

				[Browsable(false)]
				[XmlIgnore()]
				public DataSeries Ctr
				{
					get { return Values[1]; }
				}
								/// <summary>
				/// Valid values to be set from 1 to whatever
				/// </summary>
				[Description("")]
				[Category("Parameters")]
				public int Length
				{
					get { return length; }
					// Values below 1 are raised to 1; the setting is sent to the native library
					// only during Initialize.
					set { length = Math.Max(1, value); }
				}
				int length = 7;

								/// <summary>
				/// Valid values to be set from 1 to whatever
				/// </summary>
				[Description("")]
				[Category("Parameters")]
				public int MapLength
				{
					get { return mapLength; }
					set { mapLength = Math.Max(1, value); }
				}
				int mapLength = 7;

								/// <summary>
				/// Valid values to be set from 0 to whatever
				/// </summary>
				[Description("")]
				[Category("Parameters")]
				public int ScannerLevels
				{
					get { return scannerLevels; }
					// Only the value 1 enables scanner levels; any other non-negative value leaves
					// them off.
					set { scannerLevels = Math.Max(0, value); }
				}
				int scannerLevels = 0;

								/// <summary>
				/// Valid values to be set from 1 to whatever
				/// </summary>
				[Description("")]
				[Category("Parameters")]
				public int MinSignal_123
				{
					get { return minSignal_123; }
					set { minSignal_123 = Math.Max(1, value); }
				}
				int minSignal_123 = 2;
				int ind_id = -1;    // indicator identifier
				string version = "2.2D";
				int volLimit = 7;

				[Description("")]
				[Category("Parameters")]
				public string vers
				{
					get { return version; }
					set { version = value; }
				}

				int is_error = 0;
        [Browsable(false)]
        [XmlIgnore()]
        public DataSeries Top
				{
					get { return Values[0]; }
				}
			#endregion
			double netVolUp = 0.0;
			double netVolNewBar = 0.0;
    }
}
