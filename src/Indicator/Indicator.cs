/*
 * Supplies the factory methods that indicator code calls to obtain child indicators, building each
 * child only once per distinct set of parameters and input series. Every method except the Vega
 * one first writes its arguments into a shared static scratch instance of the target type and
 * reads them back, so the lookup key holds the values that type's setters keep. It then scans a
 * per-host cache array for a child with equal parameters and an equal input. On a miss it builds a
 * new child, calls SetUp, appends it to the cache and registers it in Indicators.
 */
#region Using declarations
using System;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Indicator;
#endregion

namespace NinjaTrader.Indicator 
{
	/// <summary>
	/// Abstract base for the indicators in this namespace, DRANOVAN_Boxes among them, so any
	/// indicator can call these factories; the cache arrays are instance fields, giving each host
	/// its own children, while the check instances are static and shared by all hosts.
	/// </summary>
	public abstract class Indicator : IndicatorBase
	{
		/// <summary>
		/// Each cache array starts null and grows by exactly one element for every child built;
		/// entries are never removed or reordered, so a returned child keeps its place for the life
		/// of the host.
		/// </summary>
		private ADX[] cacheADX = null;
		private DRANOVAN_Boxes[] cacheDRANOVAN_Boxes = null;
		private DRANOVAN_FloatPCL[] cacheDRANOVAN_FloatPCL = null;
		private DRANOVAN_MarketMap[] cacheDRANOVAN_MarketMap = null;
		private DRANOVAN_Navigator[] cacheDRANOVAN_Navigator = null;
		private DRANOVAN_StaticPCL[] cacheDRANOVAN_StaticPCL = null;
		private DRANOVAN_Vega[] cacheDRANOVAN_Vega = null;
		private DRANOVAN_Ratio[] cacheDRANOVANRatio = null;

		/// <summary>
		/// Scratch instances used only to run arguments through property setters before a lookup;
		/// here they are never given input, set up or added to Indicators, and because they are
		/// static every host writes to the same objects.
		/// </summary>
		private static ADX checkADX = new ADX();
		private static DRANOVAN_Boxes checkDRANOVAN_Boxes = new DRANOVAN_Boxes();
		private static DRANOVAN_FloatPCL checkDRANOVAN_FloatPCL = new DRANOVAN_FloatPCL();
		private static DRANOVAN_MarketMap checkDRANOVAN_MarketMap = new DRANOVAN_MarketMap();
		private static DRANOVAN_Navigator checkDRANOVAN_Navigator = new DRANOVAN_Navigator();
		private static DRANOVAN_Vega checkDRANOVAN_Vega = new DRANOVAN_Vega();
		private static DRANOVAN_StaticPCL checkDRANOVAN_StaticPCL = new DRANOVAN_StaticPCL();
		private static DRANOVAN_Ratio checkDRANOVANRatio = new DRANOVAN_Ratio();

		/// <summary>
		/// Directional Movement Index
		/// </summary>
		/// <returns></returns>
		public ADX ADX(int period)
		{
			// Forwards the host's own Input, so this call and an explicit call with Input find the
			// same cached child.
			return ADX(Input, period);
		}

		/// <summary>
		/// Directional Movement Index
		/// </summary>
		/// <returns></returns>
		public ADX ADX(NinjaTrader.Data.IDataSeries input, int period)
		{
			// Assigning and reading back makes the key equal to what the Period setter stores on a
			// real child, so a child built from the same stored value is found.
			checkADX.Period = period;
			period = checkADX.Period;

			// Linear scan; a child matches only when its period is equal and EqualsInput accepts
			// the input, so the same period on two different series yields two children.
			if (cacheADX != null)
				for (int idx = 0; idx < cacheADX.Length; idx++)
					if (cacheADX[idx].Period == period && cacheADX[idx].EqualsInput(input))
						return cacheADX[idx];

			// Cache miss: the new child takes the host's BarsRequired and CalculateOnBarClose, and
			// SetUp runs only after every property is assigned.
			ADX indicator = new ADX();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.Period = period;
			indicator.SetUp();

			// Grows the cache by copying into a new array one longer; a cache of 2 gives tmp of
			// length 3 with the new child at index 2, and with no cache yet tmp has length 1.
			ADX[] tmp = new ADX[cacheADX == null ? 1 : cacheADX.Length + 1];
			if (cacheADX != null)
				cacheADX.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheADX = tmp;
			// Registering in Indicators ties the child to the host; the cache array only serves
			// later lookups.
			Indicators.Add(indicator);

			return indicator;
		}

		/// <summary>
		/// Vega signal strength 0 to 100
		/// </summary>
		/// <returns></returns>
		public DRANOVAN_Vega DRANOVAN_Vega(int sigStrength, int momLookBack, double atrStop, int atrLookBack, int boxesBack, int compThreshold)
		{
			return DRANOVAN_Vega(Input, sigStrength, momLookBack, atrStop, atrLookBack, boxesBack, compThreshold);
		}

		/// <summary>
		/// Vega signal strength 0 to 100
		/// </summary>
		/// <returns></returns>
		public DRANOVAN_Vega DRANOVAN_Vega(NinjaTrader.Data.IDataSeries input, int sigStrength, int momLookBack, double atrStop, int atrLookBack, int boxesBack, int compThreshold)
		{
			// Unlike the other factories, these arguments are written to the scratch instance but
			// not read back, so the comparison below uses them exactly as passed.
			checkDRANOVAN_Vega.SIGNALSTRENGTH = sigStrength;
			checkDRANOVAN_Vega.MOMLOOKBACK = momLookBack;
			checkDRANOVAN_Vega.ATRSTOP = atrStop;
			checkDRANOVAN_Vega.ATRLOOKBACK = atrLookBack;
			checkDRANOVAN_Vega.BOXESBACK = boxesBack;
			checkDRANOVAN_Vega.COMPTHRESH = compThreshold; 

			// All six values and the input must match for reuse; changing any one of them builds a
			// separate child.
			if (cacheDRANOVAN_Vega != null)
				for (int idx = 0; idx < cacheDRANOVAN_Vega.Length; idx++)
					if (cacheDRANOVAN_Vega[idx].SIGNALSTRENGTH == sigStrength && cacheDRANOVAN_Vega[idx].MOMLOOKBACK == momLookBack && cacheDRANOVAN_Vega[idx].ATRSTOP == atrStop && cacheDRANOVAN_Vega[idx].ATRLOOKBACK == atrLookBack && cacheDRANOVAN_Vega[idx].BOXESBACK == boxesBack && cacheDRANOVAN_Vega[idx].COMPTHRESH == compThreshold && cacheDRANOVAN_Vega[idx].EqualsInput(input))
						return cacheDRANOVAN_Vega[idx];

			DRANOVAN_Vega indicator = new DRANOVAN_Vega();
			indicator.BarsRequired = BarsRequired;
			// The Vega child is always given CalculateOnBarClose false, whatever the host uses,
			// whereas every other factory here copies the host's value.
			indicator.CalculateOnBarClose = false;
			indicator.Input = input;
			indicator.SIGNALSTRENGTH = sigStrength;
			indicator.MOMLOOKBACK = momLookBack;
			indicator.ATRSTOP = atrStop;
			indicator.ATRLOOKBACK = atrLookBack; 
			indicator.BOXESBACK = boxesBack;
			indicator.COMPTHRESH = compThreshold;
			indicator.SetUp();

			DRANOVAN_Vega[] tmp = new DRANOVAN_Vega[cacheDRANOVAN_Vega == null ? 1 : cacheDRANOVAN_Vega.Length + 1];
			if (cacheDRANOVAN_Vega != null)
				cacheDRANOVAN_Vega.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVAN_Vega = tmp;
			Indicators.Add(indicator);

			return indicator;
		}
		
		/// <summary>
		/// Named DRANOVANRatio rather than after its return type DRANOVAN_Ratio; forwards the
		/// host's Input to the full overload.
		/// </summary>
		public DRANOVAN_Ratio DRANOVANRatio(int avgBars, int mABars, int rangeBars)
		{
			return DRANOVANRatio(Input, avgBars, mABars, rangeBars);
		}

		public DRANOVAN_Ratio DRANOVANRatio(NinjaTrader.Data.IDataSeries input, int avgBars, int mABars, int rangeBars)
		{
			// Each of the three bar counts is stored through the scratch instance and read back
			// before it is used as a key.
			checkDRANOVANRatio.AvgBars = avgBars;
			avgBars = checkDRANOVANRatio.AvgBars;
			checkDRANOVANRatio.MABars = mABars;
			mABars = checkDRANOVANRatio.MABars;
			checkDRANOVANRatio.RangeBars = rangeBars;
			rangeBars = checkDRANOVANRatio.RangeBars;

			if (cacheDRANOVANRatio != null)
				for (int idx = 0; idx < cacheDRANOVANRatio.Length; idx++)
					if (cacheDRANOVANRatio[idx].AvgBars == avgBars && cacheDRANOVANRatio[idx].MABars == mABars && cacheDRANOVANRatio[idx].RangeBars == rangeBars && cacheDRANOVANRatio[idx].EqualsInput(input))
						return cacheDRANOVANRatio[idx];

			DRANOVAN_Ratio indicator = new DRANOVAN_Ratio();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.AvgBars = avgBars;
			indicator.MABars = mABars;
			indicator.RangeBars = rangeBars;
			indicator.SetUp();

			DRANOVAN_Ratio[] tmp = new DRANOVAN_Ratio[cacheDRANOVANRatio == null ? 1 : cacheDRANOVANRatio.Length + 1];
			if (cacheDRANOVANRatio != null)
				cacheDRANOVANRatio.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVANRatio = tmp;
			Indicators.Add(indicator);

			return indicator;

		}

		/// <summary>
		/// Takes only Length, MapLength and MinSignal_123; a child built here keeps the
		/// DRANOVAN_Boxes default ScannerLevels of 0, so its scan plots are never set in
		/// OnBarUpdate and the cache lookup ignores that property.
		/// </summary>
		public DRANOVAN_Boxes DRANOVAN_Boxes(int length, int mapLength, int minSignal_123)
		{
			return DRANOVAN_Boxes(Input, length, mapLength, minSignal_123);
		}
		
		public DRANOVAN_Boxes DRANOVAN_Boxes(NinjaTrader.Data.IDataSeries input, int length, int mapLength, int minSignal_123)
		{
			// DRANOVAN_Boxes clamps Length and MapLength to at least 1 and MinSignal_123 to at least 1,
			// so a call with 0 matches a cached instance built with 1.
			checkDRANOVAN_Boxes.Length = length;
			length = checkDRANOVAN_Boxes.Length;

			checkDRANOVAN_Boxes.MapLength = mapLength;
			mapLength = checkDRANOVAN_Boxes.MapLength;

			checkDRANOVAN_Boxes.MinSignal_123 = minSignal_123;
			minSignal_123 = checkDRANOVAN_Boxes.MinSignal_123;

			// For example, DRANOVAN_Boxes(7, 7, 2) called twice on the same host and input returns
			// the same child both times, while DRANOVAN_Boxes(7, 7, 3) appends a second child.
			if (cacheDRANOVAN_Boxes != null)
				for (int idx = 0; idx < cacheDRANOVAN_Boxes.Length; idx++)
					if (cacheDRANOVAN_Boxes[idx].Length == length && cacheDRANOVAN_Boxes[idx].MapLength == mapLength && cacheDRANOVAN_Boxes[idx].MinSignal_123 == minSignal_123 && cacheDRANOVAN_Boxes[idx].EqualsInput(input))
						return cacheDRANOVAN_Boxes[idx];

			DRANOVAN_Boxes indicator = new DRANOVAN_Boxes();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.Length = length;
			indicator.MapLength = mapLength;
			indicator.MinSignal_123 = minSignal_123;
			indicator.SetUp();

			// Same grow-by-one copy as the other caches; earlier children keep their indices.
			DRANOVAN_Boxes[] tmp = new DRANOVAN_Boxes[cacheDRANOVAN_Boxes == null ? 1 : cacheDRANOVAN_Boxes.Length + 1];
			if (cacheDRANOVAN_Boxes != null)
				cacheDRANOVAN_Boxes.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVAN_Boxes = tmp;
			Indicators.Add(indicator);

			return indicator;
		}

		public DRANOVAN_FloatPCL DRANOVAN_FloatPCL(int length, int minSignal_123, bool plotC1, bool plotC2, bool plotC3, bool plotC4, bool plotR1, bool plotR2, bool plotR3, bool plotS1, bool plotS2, bool plotS3)
		{
			return DRANOVAN_FloatPCL(Input, length, minSignal_123, plotC1, plotC2, plotC3, plotC4, plotR1, plotR2, plotR3, plotS1, plotS2, plotS3);
		}

		public DRANOVAN_FloatPCL DRANOVAN_FloatPCL(NinjaTrader.Data.IDataSeries input, int length, int minSignal_123, bool plotC1, bool plotC2, bool plotC3, bool plotC4, bool plotR1, bool plotR2, bool plotR3, bool plotS1, bool plotS2, bool plotS3)
		{
			// All twelve arguments, ten of them plot flags, are stored through the scratch
			// instance and read back so the key holds the stored values.
			checkDRANOVAN_FloatPCL.Length = length;
			length = checkDRANOVAN_FloatPCL.Length;

			checkDRANOVAN_FloatPCL.MinSignal_123 = minSignal_123;
			minSignal_123 = checkDRANOVAN_FloatPCL.MinSignal_123;

			checkDRANOVAN_FloatPCL.PlotC1 = plotC1;
			plotC1 = checkDRANOVAN_FloatPCL.PlotC1;

			checkDRANOVAN_FloatPCL.PlotC2 = plotC2;
			plotC2 = checkDRANOVAN_FloatPCL.PlotC2;

			checkDRANOVAN_FloatPCL.PlotC3 = plotC3;
			plotC3 = checkDRANOVAN_FloatPCL.PlotC3;

			checkDRANOVAN_FloatPCL.PlotC4 = plotC4;
			plotC4 = checkDRANOVAN_FloatPCL.PlotC4;

			checkDRANOVAN_FloatPCL.PlotR1 = plotR1;
			plotR1 = checkDRANOVAN_FloatPCL.PlotR1;

			checkDRANOVAN_FloatPCL.PlotR2 = plotR2;
			plotR2 = checkDRANOVAN_FloatPCL.PlotR2;

			checkDRANOVAN_FloatPCL.PlotR3 = plotR3;
			plotR3 = checkDRANOVAN_FloatPCL.PlotR3;

			checkDRANOVAN_FloatPCL.PlotS1 = plotS1;
			plotS1 = checkDRANOVAN_FloatPCL.PlotS1;

			checkDRANOVAN_FloatPCL.PlotS2 = plotS2;
			plotS2 = checkDRANOVAN_FloatPCL.PlotS2;

			checkDRANOVAN_FloatPCL.PlotS3 = plotS3;
			plotS3 = checkDRANOVAN_FloatPCL.PlotS3;

			// Reuse needs all twelve values and the input to match; flipping a single plot flag
			// builds a separate child with its own place in Indicators.
			if (cacheDRANOVAN_FloatPCL != null)
				for (int idx = 0; idx < cacheDRANOVAN_FloatPCL.Length; idx++)
					if (cacheDRANOVAN_FloatPCL[idx].Length == length && cacheDRANOVAN_FloatPCL[idx].MinSignal_123 == minSignal_123 && cacheDRANOVAN_FloatPCL[idx].PlotC1 == plotC1 && cacheDRANOVAN_FloatPCL[idx].PlotC2 == plotC2 && cacheDRANOVAN_FloatPCL[idx].PlotC3 == plotC3 && cacheDRANOVAN_FloatPCL[idx].PlotC4 == plotC4 && cacheDRANOVAN_FloatPCL[idx].PlotR1 == plotR1 && cacheDRANOVAN_FloatPCL[idx].PlotR2 == plotR2 && cacheDRANOVAN_FloatPCL[idx].PlotR3 == plotR3 && cacheDRANOVAN_FloatPCL[idx].PlotS1 == plotS1 && cacheDRANOVAN_FloatPCL[idx].PlotS2 == plotS2 && cacheDRANOVAN_FloatPCL[idx].PlotS3 == plotS3 && cacheDRANOVAN_FloatPCL[idx].EqualsInput(input))
						return cacheDRANOVAN_FloatPCL[idx];

			DRANOVAN_FloatPCL indicator = new DRANOVAN_FloatPCL();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.Length = length;
			indicator.MinSignal_123 = minSignal_123;
			indicator.PlotC1 = plotC1;
			indicator.PlotC2 = plotC2;
			indicator.PlotC3 = plotC3;
			indicator.PlotC4 = plotC4;
			indicator.PlotR1 = plotR1;
			indicator.PlotR2 = plotR2;
			indicator.PlotR3 = plotR3;
			indicator.PlotS1 = plotS1;
			indicator.PlotS2 = plotS2;
			indicator.PlotS3 = plotS3;
			indicator.SetUp();

			DRANOVAN_FloatPCL[] tmp = new DRANOVAN_FloatPCL[cacheDRANOVAN_FloatPCL == null ? 1 : cacheDRANOVAN_FloatPCL.Length + 1];
			if (cacheDRANOVAN_FloatPCL != null)
				cacheDRANOVAN_FloatPCL.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVAN_FloatPCL = tmp;
			Indicators.Add(indicator);

			return indicator;
		}

		public DRANOVAN_MarketMap DRANOVAN_MarketMap(int bar1, int bar2, int numBins)
		{
			return DRANOVAN_MarketMap(Input, bar1, bar2, numBins);
		}

		public DRANOVAN_MarketMap DRANOVAN_MarketMap(NinjaTrader.Data.IDataSeries input, int bar1, int bar2, int numBins)
		{
			// Bar1, Bar2 and NumBins are read back after assignment so the key equals what the
			// setters keep.
			checkDRANOVAN_MarketMap.Bar1 = bar1;
			bar1 = checkDRANOVAN_MarketMap.Bar1;

			checkDRANOVAN_MarketMap.Bar2 = bar2;
			bar2 = checkDRANOVAN_MarketMap.Bar2;

			checkDRANOVAN_MarketMap.NumBins = numBins;
			numBins = checkDRANOVAN_MarketMap.NumBins;
			
			// A child matches only when all three stored values are equal and EqualsInput accepts
			// the input.
			if (cacheDRANOVAN_MarketMap != null)
				for (int idx = 0; idx < cacheDRANOVAN_MarketMap.Length; idx++)
					if (cacheDRANOVAN_MarketMap[idx].Bar1 == bar1 && cacheDRANOVAN_MarketMap[idx].Bar2 == bar2 && cacheDRANOVAN_MarketMap[idx].NumBins == numBins && cacheDRANOVAN_MarketMap[idx].EqualsInput(input))
						return cacheDRANOVAN_MarketMap[idx];

			DRANOVAN_MarketMap indicator = new DRANOVAN_MarketMap();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.Bar1 = bar1;
			indicator.Bar2 = bar2;
			indicator.NumBins = numBins;
			indicator.SetUp();

			DRANOVAN_MarketMap[] tmp = new DRANOVAN_MarketMap[cacheDRANOVAN_MarketMap == null ? 1 : cacheDRANOVAN_MarketMap.Length + 1];
			if (cacheDRANOVAN_MarketMap != null)
				cacheDRANOVAN_MarketMap.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVAN_MarketMap = tmp;
			Indicators.Add(indicator);

			return indicator;
		}

		public DRANOVAN_Navigator DRANOVAN_Navigator(int mABars, int pLen, int raw, double sATRs, double sDevs, int sLength, int smoothed)
		{
			return DRANOVAN_Navigator(Input, mABars, pLen, raw, sATRs, sDevs, sLength, smoothed);
		}

		public DRANOVAN_Navigator DRANOVAN_Navigator(NinjaTrader.Data.IDataSeries input, int mABars, int pLen, int raw, double sATRs, double sDevs, int sLength, int smoothed)
		{
			// Seven arguments, two of them doubles, are stored through the scratch instance and
			// read back before the lookup.
			checkDRANOVAN_Navigator.MABars = mABars;
			mABars = checkDRANOVAN_Navigator.MABars;

			checkDRANOVAN_Navigator.PLen = pLen;
			pLen = checkDRANOVAN_Navigator.PLen;

			checkDRANOVAN_Navigator.Raw = raw;
			raw = checkDRANOVAN_Navigator.Raw;

			checkDRANOVAN_Navigator.SATRs = sATRs;
			sATRs = checkDRANOVAN_Navigator.SATRs;

			checkDRANOVAN_Navigator.SDevs = sDevs;
			sDevs = checkDRANOVAN_Navigator.SDevs;

			checkDRANOVAN_Navigator.SLength = sLength;
			sLength = checkDRANOVAN_Navigator.SLength;

			checkDRANOVAN_Navigator.Smoothed = smoothed;
			smoothed = checkDRANOVAN_Navigator.Smoothed;

			// SATRs and SDevs match when they differ by at most double.Epsilon, the smallest
			// positive double, which in practice demands equal values; 2.0 and 2.0000001 build
			// separate children, while the integer values use plain equality.
			if (cacheDRANOVAN_Navigator != null)
				for (int idx = 0; idx < cacheDRANOVAN_Navigator.Length; idx++)
					if (cacheDRANOVAN_Navigator[idx].MABars == mABars && cacheDRANOVAN_Navigator[idx].PLen == pLen && cacheDRANOVAN_Navigator[idx].Raw == raw && Math.Abs(cacheDRANOVAN_Navigator[idx].SATRs - sATRs) <= double.Epsilon && Math.Abs(cacheDRANOVAN_Navigator[idx].SDevs - sDevs) <= double.Epsilon && cacheDRANOVAN_Navigator[idx].SLength == sLength && cacheDRANOVAN_Navigator[idx].Smoothed == smoothed && cacheDRANOVAN_Navigator[idx].EqualsInput(input))
						return cacheDRANOVAN_Navigator[idx];

			DRANOVAN_Navigator indicator = new DRANOVAN_Navigator();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.MABars = mABars;
			indicator.PLen = pLen;
			indicator.Raw = raw;
			indicator.SATRs = sATRs;
			indicator.SDevs = sDevs;
			indicator.SLength = sLength;
			indicator.Smoothed = smoothed;
			indicator.SetUp();

			DRANOVAN_Navigator[] tmp = new DRANOVAN_Navigator[cacheDRANOVAN_Navigator == null ? 1 : cacheDRANOVAN_Navigator.Length + 1];
			if (cacheDRANOVAN_Navigator != null)
				cacheDRANOVAN_Navigator.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVAN_Navigator = tmp;
			Indicators.Add(indicator);

			return indicator;
		}

		public DRANOVAN_StaticPCL DRANOVAN_StaticPCL(bool plotC1, bool plotC2, bool plotC3, bool plotC4, bool plotR1, bool plotR2, bool plotR3, bool plotS1, bool plotS2, bool plotS3)
		{
			return DRANOVAN_StaticPCL(Input, plotC1, plotC2, plotC3, plotC4, plotR1, plotR2, plotR3, plotS1, plotS2, plotS3);
		}

		public DRANOVAN_StaticPCL DRANOVAN_StaticPCL(NinjaTrader.Data.IDataSeries input, bool plotC1, bool plotC2, bool plotC3, bool plotC4, bool plotR1, bool plotR2, bool plotR3, bool plotS1, bool plotS2, bool plotS3)
		{
			// The ten plot flags go through the scratch instance as in the FloatPCL factory,
			// though this type takes no length or signal arguments.
			checkDRANOVAN_StaticPCL.PlotC1 = plotC1;
			plotC1 = checkDRANOVAN_StaticPCL.PlotC1;

			checkDRANOVAN_StaticPCL.PlotC2 = plotC2;
			plotC2 = checkDRANOVAN_StaticPCL.PlotC2;

			checkDRANOVAN_StaticPCL.PlotC3 = plotC3;
			plotC3 = checkDRANOVAN_StaticPCL.PlotC3;

			checkDRANOVAN_StaticPCL.PlotC4 = plotC4;
			plotC4 = checkDRANOVAN_StaticPCL.PlotC4;

			checkDRANOVAN_StaticPCL.PlotR1 = plotR1;
			plotR1 = checkDRANOVAN_StaticPCL.PlotR1;

			checkDRANOVAN_StaticPCL.PlotR2 = plotR2;
			plotR2 = checkDRANOVAN_StaticPCL.PlotR2;

			checkDRANOVAN_StaticPCL.PlotR3 = plotR3;
			plotR3 = checkDRANOVAN_StaticPCL.PlotR3;

			checkDRANOVAN_StaticPCL.PlotS1 = plotS1;
			plotS1 = checkDRANOVAN_StaticPCL.PlotS1;

			checkDRANOVAN_StaticPCL.PlotS2 = plotS2;
			plotS2 = checkDRANOVAN_StaticPCL.PlotS2;

			checkDRANOVAN_StaticPCL.PlotS3 = plotS3;
			plotS3 = checkDRANOVAN_StaticPCL.PlotS3;

			// Reuse needs all ten flags and the input to match.
			if (cacheDRANOVAN_StaticPCL != null)
				for (int idx = 0; idx < cacheDRANOVAN_StaticPCL.Length; idx++)
					if (cacheDRANOVAN_StaticPCL[idx].PlotC1 == plotC1 && cacheDRANOVAN_StaticPCL[idx].PlotC2 == plotC2 && cacheDRANOVAN_StaticPCL[idx].PlotC3 == plotC3 && cacheDRANOVAN_StaticPCL[idx].PlotC4 == plotC4 && cacheDRANOVAN_StaticPCL[idx].PlotR1 == plotR1 && cacheDRANOVAN_StaticPCL[idx].PlotR2 == plotR2 && cacheDRANOVAN_StaticPCL[idx].PlotR3 == plotR3 && cacheDRANOVAN_StaticPCL[idx].PlotS1 == plotS1 && cacheDRANOVAN_StaticPCL[idx].PlotS2 == plotS2 && cacheDRANOVAN_StaticPCL[idx].PlotS3 == plotS3 && cacheDRANOVAN_StaticPCL[idx].EqualsInput(input))
						return cacheDRANOVAN_StaticPCL[idx];

			DRANOVAN_StaticPCL indicator = new DRANOVAN_StaticPCL();
			indicator.BarsRequired = BarsRequired;
			indicator.CalculateOnBarClose = CalculateOnBarClose;
			indicator.Input = input;
			indicator.PlotC1 = plotC1;
			indicator.PlotC2 = plotC2;
			indicator.PlotC3 = plotC3;
			indicator.PlotC4 = plotC4;
			indicator.PlotR1 = plotR1;
			indicator.PlotR2 = plotR2;
			indicator.PlotR3 = plotR3;
			indicator.PlotS1 = plotS1;
			indicator.PlotS2 = plotS2;
			indicator.PlotS3 = plotS3;
			indicator.SetUp();

			DRANOVAN_StaticPCL[] tmp = new DRANOVAN_StaticPCL[cacheDRANOVAN_StaticPCL == null ? 1 : cacheDRANOVAN_StaticPCL.Length + 1];
			if (cacheDRANOVAN_StaticPCL != null)
				cacheDRANOVAN_StaticPCL.CopyTo(tmp, 0);
			tmp[tmp.Length - 1] = indicator;
			cacheDRANOVAN_StaticPCL = tmp;
			Indicators.Add(indicator);

			return indicator;
		}
		

		/// <summary>
		/// Protected constructor with no work of its own; the factories above create derived
		/// indicators with new and configure them through properties.
		/// </summary>
		protected Indicator()
		{
		}
	}
}
