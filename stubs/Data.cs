// Stand-in for the host platform's data types (NinjaTrader.Data): the bars it loads and the plot
// series it keeps. The platform itself is not here; this holds only what the plug-ins and their
// host call.
using System;
using System.Collections.Generic;
using NinjaTrader.Cbi;
using NinjaTrader.Indicator;

namespace NinjaTrader.Data
{
	public enum PeriodType { Minute, Day, Week }

	public class Period
	{
		public Period(PeriodType id, int value)
		{
			Id = id;
			Value = value;
		}

		public PeriodType Id { get; private set; }
		public int Value { get; private set; }
	}

	/// <summary>
	/// A series an indicator can take as its input; an indicator on it works on its bars.
	/// </summary>
	public interface IDataSeries
	{
		Bars Bars { get; }
	}

	/// <summary>
	/// The bars of one instrument at one period, oldest first, as the host loads them.
	/// </summary>
	public class Bars : IDataSeries
	{
		internal readonly List<DateTime> Time = new List<DateTime>();
		internal readonly List<double> Open = new List<double>();
		internal readonly List<double> High = new List<double>();
		internal readonly List<double> Low = new List<double>();
		internal readonly List<double> Close = new List<double>();
		internal readonly List<double> Volume = new List<double>();

		public Bars()
		{
			Period = new Period(PeriodType.Day, 1);
		}

		public Instrument Instrument { get; set; }
		public Period Period { get; set; }
		public int Count { get { return Time.Count; } }
		Bars IDataSeries.Bars { get { return this; } }

		public void Add(DateTime time, double open, double high, double low, double close, double volume)
		{
			Time.Add(time);
			Open.Add(open);
			High.Add(high);
			Low.Add(low);
			Close.Add(close);
			Volume.Add(volume);
		}
	}

	/// <summary>
	/// One value per bar of its owner, set at the owner's current bar; a bar that was never set
	/// holds no value.
	/// </summary>
	public class DataSeries
	{
		private readonly IndicatorBase owner;
		private readonly Dictionary<int, double> values = new Dictionary<int, double>();

		public DataSeries(IndicatorBase owner)
		{
			this.owner = owner;
		}

		public double this[int barsAgo]
		{
			get
			{
				double value;
				values.TryGetValue(owner.CurrentBar - barsAgo, out value);
				return value;
			}
		}

		public void Set(double value)
		{
			values[owner.CurrentBar] = value;
		}

		public bool ContainsValue(int barsAgo)
		{
			return values.ContainsKey(owner.CurrentBar - barsAgo);
		}
	}
}
