// Plays the host platform's part, which is not here: loads bars from a text-import file, puts an
// indicator of src/Indicator on them (or fills a market-analyzer column's row), drives it bar by
// bar and prints what the chart or the analyzer would show.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Indicator;
using NinjaTrader.MarketAnalyzer;

namespace Example
{
	public static class Program
	{
		const string Usage = "usage: mono Example.exe <IndicatorName> <bars file> [Name=Value ...] [BarsPeriod=Minute,N|Day,1|Week,1]"
			+ " | mono Example.exe Column <bars file> <period>";

		public static int Main(string[] args)
		{
			Type type = args.Length < 2 ? null : typeof(IndicatorBase).Assembly.GetType("NinjaTrader.Indicator." + args[0]);
			int period = 0;
			bool column = args.Length == 3 && args[0] == "Column" && int.TryParse(args[2], out period);
			if ((!column && (type == null || type.IsAbstract || !type.IsSubclassOf(typeof(IndicatorBase)))) || !File.Exists(args[1]))
			{
				Console.WriteLine(Usage);
				return 2;
			}
			return column ? RunColumn(args[1], period) : RunChart(type, args);
		}

		/// <summary>
		/// The chart: parameters as the indicator dialog sets them, then every bar.
		/// </summary>
		static int RunChart(Type type, string[] args)
		{
			IndicatorBase indicator = (IndicatorBase)Activator.CreateInstance(type);
			Bars bars = new Bars();
			for (int i = 2; i < args.Length; i++)
			{
				string[] pair = args[i].Split(new[] { '=' }, 2);
				PropertyInfo property = type.GetProperty(pair[0]);
				if (pair.Length < 2 || property == null)
				{
					Console.WriteLine(Usage);
					return 2;
				}
				if (pair[0] == "BarsPeriod")
				{
					string[] value = pair[1].Split(',');
					bars.Period = new Period((PeriodType)Enum.Parse(typeof(PeriodType), value[0]), int.Parse(value[1]));
				}
				else
					property.SetValue(indicator, Convert.ChangeType(pair[1], property.PropertyType, CultureInfo.InvariantCulture));
			}
			Load(bars, args[1]);
			indicator.Input = bars;

			Console.Write(type.Name + " on " + bars.Instrument.FullName + ", " + bars.Period.Id + " " + bars.Period.Value + ":");
			foreach (PropertyInfo property in type.GetProperties())
				foreach (CategoryAttribute category in property.GetCustomAttributes(typeof(CategoryAttribute), true))
					if (category.Category == "Parameters")
						Console.Write(" " + property.Name + "=" + Convert.ToString(property.GetValue(indicator), CultureInfo.InvariantCulture));
			Console.WriteLine();

			indicator.SetUp();
			Drive(indicator, indicator, bars);
			foreach (DrawObject draw in indicator.DrawObjects.Values)
				Console.WriteLine("draw " + draw.Tag + ": " + (draw.Text != null
					? "text \"" + draw.Text + "\" at bar " + draw.StartBar + ", " + Format(draw.StartY)
					: "line from bar " + draw.StartBar + " at " + Format(draw.StartY) + " to bar " + draw.EndBar + " at " + Format(draw.EndY)) + ", " + draw.Color.Name);
			return 0;
		}

		/// <summary>
		/// The analyzer's row: the column's ADX(period) condition on the row's bars.
		/// </summary>
		static int RunColumn(string file, int period)
		{
			Column column = new Column();
			Load(column.Input, file);
			ADX adx = column.ADX(period);
			Console.WriteLine("Column ADX(" + adx.Period + ") on " + column.Input.Instrument.FullName);
			column.LeadIndicator.SetUp();
			Drive(column.LeadIndicator, adx, column.Input);
			column.Dispose();
			return 0;
		}

		/// <summary>
		/// Runs the bars through the driven indicator and prints, bar by bar, the shown
		/// indicator's plots that hold a value, its bar colour and its new log lines.
		/// </summary>
		static void Drive(IndicatorBase driven, IndicatorBase shown, Bars bars)
		{
			int logged = PrintLog(shown, 0);
			for (int bar = 0; bar < bars.Count; bar++)
			{
				driven.UpdateTo(bar);
				Console.Write(shown.Time[0].ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
				for (int i = 0; i < shown.Plots.Count; i++)
					if (shown.Values[i].ContainsValue(0))
						Console.Write(" " + shown.Plots[i].Name + "=" + Format(shown.Values[i][0]));
				if (!shown.BarColor.IsEmpty)
					Console.Write(" bar=" + shown.BarColor.Name);
				Console.WriteLine();
				logged = PrintLog(shown, logged);
			}
		}

		static int PrintLog(IndicatorBase indicator, int from)
		{
			for (int i = from; i < indicator.LogLines.Count; i++)
				Console.WriteLine("log " + indicator.LogLines[i].Level + ": " + indicator.LogLines[i].Text);
			return indicator.LogLines.Count;
		}

		static string Format(double value)
		{
			return value.ToString("0.#####", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// One bar a line, as the platform's text import has it: yyyyMMdd HHmmss;open;high;low;close;volume.
		/// The instrument is named after the file.
		/// </summary>
		static void Load(Bars bars, string file)
		{
			bars.Instrument = new Instrument(Path.GetFileNameWithoutExtension(file));
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.Trim().Length == 0)
					continue;
				string[] field = line.Split(';');
				bars.Add(DateTime.ParseExact(field[0], "yyyyMMdd HHmmss", CultureInfo.InvariantCulture),
					double.Parse(field[1], CultureInfo.InvariantCulture), double.Parse(field[2], CultureInfo.InvariantCulture),
					double.Parse(field[3], CultureInfo.InvariantCulture), double.Parse(field[4], CultureInfo.InvariantCulture),
					double.Parse(field[5], CultureInfo.InvariantCulture));
			}
		}
	}
}
