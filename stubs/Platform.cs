// Stand-in for the host platform's small types that the plug-ins name: instruments and log levels
// (NinjaTrader.Cbi), plots (NinjaTrader.Gui.Chart) and the wizard's attribute
// (NinjaTrader.Gui.Design). The platform itself is not here.
using System;
using System.Drawing;

namespace NinjaTrader.Cbi
{
	public enum LogLevel { Alert, Error }

	public class MasterInstrument
	{
		public string Name { get; internal set; }
	}

	public class Instrument
	{
		/// <summary>
		/// A full name such as "ES 12-26" belongs to the master instrument "ES".
		/// </summary>
		public Instrument(string fullName)
		{
			FullName = fullName;
			MasterInstrument = new MasterInstrument { Name = fullName.Split(' ')[0] };
		}

		public string FullName { get; private set; }
		public MasterInstrument MasterInstrument { get; private set; }
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum PlotStyle { Bar, Dot, Hash, Line }

	public class Plot
	{
		public Plot(Color color, PlotStyle plotStyle, string name)
		{
			Pen = new Pen(color);
			Name = name;
		}

		public Pen Pen { get; private set; }
		public string Name { get; private set; }
	}
}

namespace NinjaTrader.Gui.Design
{
	/// <summary>
	/// Marks a method that the strategy wizard offers as a condition.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class WizardConditionAttribute : Attribute
	{
		public WizardConditionAttribute(string category)
		{
		}
	}
}
