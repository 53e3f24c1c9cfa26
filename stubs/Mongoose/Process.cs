// Stand-in for the processor host's SDK: the processor base, its prompts, the tooltip attribute
// and the logger, with only the members that the connector calls. The host itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using Mongoose.Common;

namespace Mongoose.Process
{
	public abstract class Processor
	{
		// The host calls this on each scheduled run and shows the prompts that the run returns.
		public IEnumerable<Prompt> Execute()
		{
			return Execute_Subclass().ToList();
		}

		protected abstract IEnumerable<Prompt> Execute_Subclass();
	}
}

namespace Mongoose.Common
{
	public enum PromptSeverity
	{
		Information,
		// The run could not go on.
		Error,
	}

	public class Prompt
	{
		public String Message { get; set; }
		public PromptSeverity Severity { get; set; }
	}
}

namespace Mongoose.Common.Attributes
{
	// The text that the host shows beside a setting.
	[AttributeUsage(AttributeTargets.Property)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(String text)
		{
			this.Text = text;
		}

		public String Text { get; }
	}
}

namespace SxL.Common
{
	public enum LogCategory
	{
		Processor,
	}

	// Writes each formatted line to the console.
	public static class Logger
	{
		public static void LogError(LogCategory category, String format, params object[] args)
		{
			Console.WriteLine("Error [" + category + "] " + String.Format(format, args));
		}

		public static void LogDebug(LogCategory category, String format, params object[] args)
		{
			Console.WriteLine("Debug [" + category + "] " + String.Format(format, args));
		}
	}
}
