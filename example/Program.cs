// Does the host's part for one WeatherProcessor: gives it its settings, checks them and runs it on
// a schedule, printing the prompts and the EWS server's value points after each run.
using BRARETIA.OpenWeatherConnector;
using Mongoose.Common;
using Mongoose.Ews.Server.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Example
{
	public static class Program
	{
		public static int Main(String[] args)
		{
			if (args.Length < 4)
			{
				Console.WriteLine("Usage: <cities, comma-separated> <API key> <Celcius|Farenheight|Kelvin> <Non|FiveDay|SixteenDay|Both> [runs] [seconds between runs]");
				return 2;
			}
			var processor = new WeatherProcessor();
			// A new configuration starts with every setting at its [DefaultValue].
			foreach (PropertyInfo property in processor.GetType().GetProperties())
			{
				var defaultValue = property.GetCustomAttribute<DefaultValueAttribute>();
				if (defaultValue != null)
					property.SetValue(processor, defaultValue.Value);
			}
			processor.CityIdList = args[0].Split(',').ToList();
			processor.ApiKey = args[1];
			processor.TemperatureUnits = Enum.Parse<WeatherProcessor.TpUnits>(args[2]);
			processor.ForcastData = Enum.Parse<WeatherProcessor.ForcastType>(args[3]);
			int runs = args.Length > 4 ? int.Parse(args[4]) : 1;
			int seconds = args.Length > 5 ? int.Parse(args[5]) : 0;

			// The settings are checked before a run, and a failing one runs nothing.
			var results = new List<ValidationResult>();
			if (!Validator.TryValidateObject(processor, new ValidationContext(processor), results, true))
			{
				foreach (ValidationResult result in results)
					Console.WriteLine(result.ErrorMessage);
				return 1;
			}

			for (int run = 1; run <= runs; run++)
			{
				if (run > 1)
					Thread.Sleep(seconds * 1000);
				Console.WriteLine("Run {0}", run);
				foreach (Prompt prompt in processor.Execute())
					Console.WriteLine("{0}: {1}", prompt.Severity, prompt.Message);
				var adapter = EwsServerDataAdapter.ConnectExisting(processor.ServerName, processor.UserName, processor.Password);
				foreach (EwsValueItem item in adapter.ValueItems)
					Console.WriteLine("{0} = {1} {2}", item.AlternateId, item.Value, item.Unit);
			}
			return 0;
		}
	}
}
