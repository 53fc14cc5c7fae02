using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
namespace NinjaTrader.Indicator
{
    [Description("DRANOVAN Static PCL Indicator")]
    public class DRANOVAN_StaticPCL : Indicator
    {

		string err_str ="";
		bool plotC1 = true;
		bool plotC2 = true;
		bool plotC3 = true;
		bool plotC4 = true;
		bool plotR1 = true;
		bool plotR2 = true;
		bool plotR3 = true;
		bool plotS1 = true;
		bool plotS2 = true;
		bool plotS3 = true;
		string version = "2.2D"; 
		
		//license variables
		int is_error;
		int ind_id = -1;
		bool m_bInit;
		
		
		//Variables for mapping to C++ calls
		int volLimit = 7;
		static int barcnt6;
		double netVolUp;
		double netVolNewBar;
		int activeBar = -1;
		DataSeries TotalMarketVolume;
		
		/// <summary>
		/// Every native entry point uses StdCall and the same library file. A mismatched calling
		/// convention would corrupt the stack on return.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("DRANOVANIndicators.dll", CallingConvention = CallingConvention.StdCall)]
			private static extern int DRANOVAN_IndicatorInit(
				String tpe,
				String ind,
				String sym
		);
		
		[System.Runtime.InteropServices.DllImport("DRANOVANIndicators.dll", CallingConvention = CallingConvention.StdCall)]
			private static extern int DRANOVAN_IndicatorSetBar(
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
		
		[System.Runtime.InteropServices.DllImport("DRANOVANIndicators.dll", CallingConvention = CallingConvention.StdCall)]
			private static extern double DRANOVAN_IndicatorValue(int id, int valid);
		
		[System.Runtime.InteropServices.DllImport("DRANOVANIndicators.dll", CallingConvention = CallingConvention.StdCall)]
			private static extern int DRANOVAN_IndicatorSetParameter(int id, int parm, double val);
	
		
        protected override void Initialize()
		{
			/* Initializations */
			Add(new Plot(Color.FromKnownColor(KnownColor.Red),   PlotStyle.Line, "R1"));
			// The order of these Add calls fixes each plot's Values index (R1=0 through C4=9). The
			// R, S and C properties depend on that order, so reordering the calls swaps which
			// series each name returns.
			Add(new Plot(Color.FromKnownColor(KnownColor.Blue),  PlotStyle.Line, "R2"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Green), PlotStyle.Line,  "R3"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Red),   PlotStyle.Line, "S1"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Blue),  PlotStyle.Line, "S2"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Green), PlotStyle.Line,  "S3"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Yellow), PlotStyle.Line,  "C1"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Cyan), PlotStyle.Line,  "C2"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Cyan), PlotStyle.Line,  "C3"));
			Add(new Plot(Color.FromKnownColor(KnownColor.Cyan), PlotStyle.Line,  "C4"));				
			// With this set, OnBarUpdate runs once per completed bar rather than on every tick, so
			// the native library sees each bar once.
			CalculateOnBarClose = true;
            // Draws the levels on the price panel, since they are price values.
            Overlay = true;
			PriceTypeSupported	= false;
			/* Calll the license check */
			ind_id = DRANOVAN_IndicatorInit("NinjaTrader","STATICPCL", Instrument.FullName);				
			if (ind_id < 0)
			{
				// This flag and the message record the failed check. Returning early skips the
				// success reset that follows.
				is_error = 1;
				err_str = "INDICATOR NOT ENTITLED. For help, please email help@indicator-vendor.example";
                Log(err_str, LogLevel.Alert);
				return;
			}
			// Reached only after a non-negative id is returned.
			is_error = 0;
			
			
        }

        protected override void OnBarUpdate()
		{
			// Remembers the bar most recently handed to the native library.
			activeBar = CurrentBar;
			
			//Split to Date Time
			DateTime t;
			t = Time[0];
			// Packs the bar time as an hhmmss integer, so 14:05:09 becomes 140509. The date on the
			// next line uses the same scheme as yyyymmdd.
			int etime = (t.Hour)*10000+(t.Minute)*100+(t.Second);
			int edate = (t.Year)*10000+(t.Month)*100+(t.Day);
			
			// Each closed bar is handed over once under its CurrentBar number, with volume as the
			// pV argument and nV fixed at 0. A negative return logs the entitlement alert on every
			// such bar, but the plots below are still read and set.
			if (DRANOVAN_IndicatorSetBar(ind_id,CurrentBar, edate, etime,Open[0], High[0], Low[0], Close[0], Volume[0],0) < 0)
			{
				is_error = 1;			
				err_str = "INDICATOR NOT ENTITLED. For help, please email help@indicator-vendor.example";
                Log(err_str, LogLevel.Alert);				
			}
			
			

					
			// A switched-off level is not set for this bar, so that series holds no value there
			// rather than a stale one.
			if(PlotR1)
			{							
				// Resistance levels come from ids 7, 8 and 9, and central levels from ids 3 to 6.
				// Changing an id here moves a different native value onto this line.
				R1.Set(DRANOVAN_IndicatorValue(ind_id,7));
			}
			
			if(PlotR2)
			{
				R2.Set(DRANOVAN_IndicatorValue(ind_id,8));
			}
			
			if(PlotR3)
			{			
				R3.Set(DRANOVAN_IndicatorValue(ind_id,9));
			}
			
			if(PlotS1)
			{							
				// The support ids run in reverse of the plot names: S1 reads id 2, S2 reads 1 and
				// S3 reads 0.
				S1.Set(DRANOVAN_IndicatorValue(ind_id,2));
			}
			
			if(PlotS2)
			{
				S2.Set(DRANOVAN_IndicatorValue(ind_id,1));
			}
			
			if(PlotS3)
			{			
				S3.Set(DRANOVAN_IndicatorValue(ind_id,0));
			}
			
			if(PlotC1)
			{			
				C1.Set(DRANOVAN_IndicatorValue(ind_id,3));
			}
			
			if(PlotC2)
			{			
				C2.Set(DRANOVAN_IndicatorValue(ind_id,4));
			}
			
			if(PlotC3)
			{			
				C3.Set(DRANOVAN_IndicatorValue(ind_id,5));
			}
			
			if(PlotC4)
			{			
				C4.Set(DRANOVAN_IndicatorValue(ind_id,6));
			}

        }
		
		#region Properties
		[Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries C1
        {
            // The index must match the position of the matching Add call in Initialize.
            get { return Values[6]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries C2
        {
            get { return Values[7]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries C3
        {
            get { return Values[8]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries C4
        {
            get { return Values[9]; }
        }

		/***** Plot Booleans *****/
		
        [Description("")]
		[Category("Parameters")]
        public bool PlotC1
        {
            get { return plotC1; }
            set { plotC1 = value; }
        }

        [Category("Parameters")]
        [Description("")]
        public bool PlotC2
        {
            get { return plotC2; }
            set { plotC2 = value; }
        }

        [Category("Parameters")]
        [Description("")]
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

        [Category("Parameters")]
        [Description("")]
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

        [Category("Parameters")]
        [Description("")]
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

		/***** Indicator Version *****/
		
		
        [Category("Parameters")]
        [Description("")]
        public string vers
        {
            // Exposed under Parameters so the version string shows in the properties dialog.
            // Editing it changes only the text shown here.
            get { return version; }
            set { version = value; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
		/***** Plots *****/
		
        public DataSeries R1
        {
            get { return Values[0]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries R2
        {
            get { return Values[1]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries R3
        {
            get { return Values[2]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries S1
        {
            get { return Values[3]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries S2
        {
            get { return Values[4]; }
        }

        [Browsable(false)]		// this line prevents the data series from being displayed in the indicator properties dialog, do not remove
        [XmlIgnore()]		// this line ensures that the indicator can be saved/recovered as part of a chart template, do not remove
		
        public DataSeries S3
        {
            get { return Values[5]; }
        }
		#endregion
    }
}
