/*
 * Fetches a city's daily forecast for 16 days through OpenWeatherClient.GetForecast, which throws
 * when the answer has no list, and builds one Main16Day for each entry in order. Unlike a 3-hour
 * entry, a daily entry holds humidity, pressure, wind speed and cloud cover as plain numbers. Its
 * temperatures come as a block of six day parts, converted with TemperatureObj's helpers.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OpenWeatherAPI
{
	// The daily forecast of one city for 16 days, one entry a day.
	public class SixteenDayQuery
	{
		public SixteenDayQuery(String apiKey, String city)
		{
			// The query ends in & because OpenWeatherClient appends the city parameter directly
			// after it.
			this.Main = OpenWeatherClient.GetForecast("forecast/daily?cnt=16&", apiKey, city).Select(x => new Main16Day(x)).ToList();
		}

		public List<Main16Day> Main { get; }
	}

	public class Main16Day
	{
		public Main16Day(JToken entry)
		{
			this.Temperature = entry["temp"] == null ? null : new DayTemperature(entry["temp"]);
			// Value<double> reads each missing field here as 0.
			this.Humidity = entry.Value<double>("humidity");
			this.Pressure = entry.Value<double>("pressure");
			this.WindSpeed = entry.Value<double>("speed");
			// Here clouds is one number, not the block that the Clouds class reads.
			this.Clouds = entry.Value<double>("clouds");
			this.Weathers = Weather.ListOf(entry);
		}

		public DayTemperature Temperature { get; }
		public double Humidity { get; }
		public double Pressure { get; }
		// In metres per second.
		public double WindSpeed { get; }
		// Cloud cover in percent.
		public double Clouds { get; }
		public List<Weather> Weathers { get; }
	}

	// The day's temperatures, in Kelvin in the answer.
	public class DayTemperature
	{
		/// <summary>
		/// A missing day part reads as 0 K; for example, a day of 288.15 K gives a CelsiusDay of
		/// 15.
		/// </summary>
		public DayTemperature(JToken temp)
		{
			this.KelvinDay = temp.Value<double>("day");
			this.KelvinMin = temp.Value<double>("min");
			this.KelvinMax = temp.Value<double>("max");
			this.KelvinEve = temp.Value<double>("eve");
			this.KelvinMorning = temp.Value<double>("morn");
			this.KelvinNight = temp.Value<double>("night");
		}

		public double KelvinDay { get; }
		public double KelvinMin { get; }
		public double KelvinMax { get; }
		public double KelvinEve { get; }
		public double KelvinMorning { get; }
		public double KelvinNight { get; }
		public double CelsiusDay => TemperatureObj.ToCelsius(KelvinDay);
		public double CelsiusMin => TemperatureObj.ToCelsius(KelvinMin);
		public double CelsiusMax => TemperatureObj.ToCelsius(KelvinMax);
		public double CelsiusEve => TemperatureObj.ToCelsius(KelvinEve);
		public double CelsiusMorning => TemperatureObj.ToCelsius(KelvinMorning);
		public double CelsiusNight => TemperatureObj.ToCelsius(KelvinNight);
		public double FahrenheitDay => TemperatureObj.ToFahrenheit(KelvinDay);
		public double FahrenheitMin => TemperatureObj.ToFahrenheit(KelvinMin);
		public double FahrenheitMax => TemperatureObj.ToFahrenheit(KelvinMax);
		public double FahrenheitEve => TemperatureObj.ToFahrenheit(KelvinEve);
		public double FahrenheitMorning => TemperatureObj.ToFahrenheit(KelvinMorning);
		public double FahrenheitNight => TemperatureObj.ToFahrenheit(KelvinNight);
	}
}
