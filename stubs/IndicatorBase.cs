// Stand-in for the host platform's indicator base (NinjaTrader.Indicator.IndicatorBase). The
// platform is not here: this keeps what the indicators call, and lets a host (the example, the
// tests) set one up on bars and drive it bar by bar, then read what the chart would show.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
	/// <summary>
	/// One bar value of the indicator's bars per bar, read by barsAgo from the current bar. A
	/// negative barsAgo reads a later bar, or the newest bar where there is none.
	/// </summary>
	public class BarSeries<T>
	{
		private readonly IndicatorBase owner;
		private readonly List<T> values;

		internal BarSeries(IndicatorBase owner, List<T> values)
		{
			this.owner = owner;
			this.values = values;
		}

		public T this[int barsAgo]
		{
			get { return values[Math.Min(owner.CurrentBar - barsAgo, values.Count - 1)]; }
		}
	}

	public class LogLine
	{
		public LogLevel Level { get; internal set; }
		public string Text { get; internal set; }
	}

	/// <summary>
	/// A text (StartBar equals EndBar) or a line on the chart; bars are absolute bar numbers.
	/// </summary>
	public class DrawObject
	{
		public string Tag { get; internal set; }
		public string Text { get; internal set; }
		public int StartBar { get; internal set; }
		public double StartY { get; internal set; }
		public int EndBar { get; internal set; }
		public double EndY { get; internal set; }
		public Color Color { get; internal set; }
	}

	/// <summary>
	/// The indicators registered with an owner: each is brought up to the owner's current bar
	/// when added, and updated before the owner on every later bar.
	/// </summary>
	public class IndicatorCollection : Collection<IndicatorBase>
	{
		private readonly IndicatorBase owner;

		internal IndicatorCollection(IndicatorBase owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, IndicatorBase item)
		{
			base.InsertItem(index, item);
			item.UpdateTo(owner.CurrentBar);
		}
	}

	public abstract class IndicatorBase
	{
		private bool setUp;
		private readonly Dictionary<int, Color> barColors = new Dictionary<int, Color>();

		protected IndicatorBase()
		{
			CalculateOnBarClose = true;
			CurrentBar = -1;
			Indicators = new IndicatorCollection(this);
			Values = new List<DataSeries>();
			Plots = new List<Plot>();
			LogLines = new List<LogLine>();
			DrawObjects = new Dictionary<string, DrawObject>();
		}

		/// <summary>
		/// The series the indicator works on; its bars, instrument and period come from it.
		/// </summary>
		public IDataSeries Input { get; set; }
		public int BarsRequired { get; set; }
		public bool CalculateOnBarClose { get; set; }
		public bool Overlay { get; set; }
		public bool PriceTypeSupported { get; set; }
		public int CurrentBar { get; private set; }
		public IndicatorCollection Indicators { get; private set; }
		public List<DataSeries> Values { get; private set; }
		public List<Plot> Plots { get; private set; }
		public List<LogLine> LogLines { get; private set; }
		/// <summary>
		/// By tag, in the order first drawn: a tag drawn again replaces its object.
		/// </summary>
		public Dictionary<string, DrawObject> DrawObjects { get; private set; }

		public Bars Bars { get { return Input.Bars; } }
		public Instrument Instrument { get { return Bars.Instrument; } }
		public Period BarsPeriod { get { return Bars.Period; } }

		public BarSeries<DateTime> Time { get { return new BarSeries<DateTime>(this, Bars.Time); } }
		public BarSeries<double> Open { get { return new BarSeries<double>(this, Bars.Open); } }
		public BarSeries<double> High { get { return new BarSeries<double>(this, Bars.High); } }
		public BarSeries<double> Low { get { return new BarSeries<double>(this, Bars.Low); } }
		public BarSeries<double> Close { get { return new BarSeries<double>(this, Bars.Close); } }
		public BarSeries<double> Volume { get { return new BarSeries<double>(this, Bars.Volume); } }

		/// <summary>
		/// The colour of the current bar; Color.Empty where none was set.
		/// </summary>
		public Color BarColor
		{
			get
			{
				Color color;
				return barColors.TryGetValue(CurrentBar, out color) ? color : Color.Empty;
			}
			set { barColors[CurrentBar] = value; }
		}

		protected virtual void Initialize()
		{
		}

		protected virtual void OnBarUpdate()
		{
		}

		public bool EqualsInput(IDataSeries input)
		{
			return Input == input;
		}

		/// <summary>
		/// Configures the indicator once, from the properties set at that moment.
		/// </summary>
		public void SetUp()
		{
			if (setUp)
				return;
			setUp = true;
			Initialize();
		}

		/// <summary>
		/// Runs every bar after the current one up to the given bar, oldest first: the registered
		/// indicators first, then this one.
		/// </summary>
		public void UpdateTo(int bar)
		{
			while (CurrentBar < bar)
			{
				CurrentBar++;
				foreach (IndicatorBase indicator in Indicators)
					indicator.UpdateTo(CurrentBar);
				OnBarUpdate();
			}
		}

		/// <summary>
		/// Adds a plot, and the series of its values at the next index of Values.
		/// </summary>
		public void Add(Plot plot)
		{
			Plots.Add(plot);
			Values.Add(new DataSeries(this));
		}

		public void Log(string message, LogLevel logLevel)
		{
			LogLines.Add(new LogLine { Level = logLevel, Text = message });
		}

		public void DrawText(string tag, string text, int barsAgo, double y, Color color)
		{
			DrawObjects[tag] = new DrawObject { Tag = tag, Text = text, StartBar = CurrentBar - barsAgo, StartY = y, EndBar = CurrentBar - barsAgo, EndY = y, Color = color };
		}

		public void DrawLine(string tag, bool autoScale, int startBarsAgo, double startY, int endBarsAgo, double endY, Color color, DashStyle dashStyle, int width)
		{
			DrawObjects[tag] = new DrawObject { Tag = tag, StartBar = CurrentBar - startBarsAgo, StartY = startY, EndBar = CurrentBar - endBarsAgo, EndY = endY, Color = color };
		}

		/// <summary>
		/// Releases the indicator and the indicators registered with it.
		/// </summary>
		public virtual void Dispose()
		{
			foreach (IndicatorBase indicator in Indicators)
				indicator.Dispose();
			Indicators.Clear();
		}
	}
}
