/*
 * Fetches one city's current weather through OpenWeatherClient.Get and turns the JSON answer into
 * read-only objects, one for each block of the answer. The request is valid only when the answer's
 * cod is 200, and nothing else is read when it is not. Temperatures are kept in Kelvin, and
 * Celsius and Fahrenheit are computed on each read. The wind's degrees are mapped to one of
 * sixteen compass points.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Text.RegularExpressions;

namespace OpenWeatherAPI
{
	// The current weather of one city. A member that the answer lacks is null.
	public class CurrentQuery
	{
		public CurrentQuery(String apiKey, String city)
		{
			JObject answer = OpenWeatherClient.Get("weather?", apiKey, city);
			// A failed call gives a null answer and so an invalid request; the cast turns a
			// numeric cod such as 401 into the string "401", which also fails the check.
			this.ValidRequest = answer != null && (String)answer["cod"] == "200";
			if (!this.ValidRequest)
				return;
			this.Coord = answer["coord"] == null ? null : new Coord(answer["coord"]);
			this.Main = answer["main"] == null ? null : new Main(answer["main"]);
			this.Wind = answer["wind"] == null ? null : new Wind(answer["wind"]);
			this.Sys = answer["sys"] == null ? null : new Sys(answer["sys"]);
			// A missing visibility becomes null through the nullable cast, not 0.
			this.Visibility = (double?)answer["visibility"];
			this.Clouds = answer["clouds"] == null ? null : new Clouds(answer["clouds"]);
		}

		public bool ValidRequest { get; }
		public Coord Coord { get; }
		public Main Main { get; }
		public Wind Wind { get; }
		public Sys Sys { get; }
		// In metres.
		public double? Visibility { get; }
		public Clouds Clouds { get; }
	}

	public class Coord
	{
		public Coord(JToken coord)
		{
			// Once a coord block exists, both lon and lat must be in it; a missing one makes the
			// non-nullable cast throw.
			this.Longitude = (double)coord["lon"];
			this.Latitude = (double)coord["lat"];
		}

		public double Longitude { get; }
		public double Latitude { get; }
	}

	public class Main
	{
		public Main(JToken main)
		{
			// TemperatureObj reads temp, temp_min and temp_max directly from this block, so the
			// whole block is passed in, and the object exists only when temp is present.
			this.Temperature = main["temp"] == null ? null : new TemperatureObj(main);
			// Value<double> gives 0 for a missing key, so an absent humidity or pressure reads as
			// 0 rather than null.
			this.Humdity = main.Value<double>("humidity");
			this.Pressure = main.Value<double>("pressure");
		}

		public TemperatureObj Temperature { get; }
		public double Humdity { get; }
		public double Pressure { get; }
	}

	// The answer's temperatures are in Kelvin.
	public class TemperatureObj
	{
		public TemperatureObj(JToken main)
		{
			this.KelvinCurrent = main.Value<double>("temp");
			this.KelvinMinimum = main.Value<double>("temp_min");
			this.KelvinMaximum = main.Value<double>("temp_max");
		}

		internal static double ToCelsius(double kelvin)
		{
			return kelvin - 273.15;
		}

		internal static double ToFahrenheit(double kelvin)
		{
			// For example, 293.15 K gives 293.15 × 9 / 5 − 459.67 = 68 °F.
			return kelvin * 9 / 5 - 459.67;
		}

		public double KelvinCurrent { get; }
		public double KelvinMinimum { get; }
		public double KelvinMaximum { get; }
		public double CelsiusCurrent => ToCelsius(KelvinCurrent);
		public double CelsiusMinimum => ToCelsius(KelvinMinimum);
		public double CelsiusMaximum => ToCelsius(KelvinMaximum);
		public double FahrenheitCurrent => ToFahrenheit(KelvinCurrent);
		public double FahrenheitMinimum => ToFahrenheit(KelvinMinimum);
		public double FahrenheitMaximum => ToFahrenheit(KelvinMaximum);
	}

	public enum DirectionEnum
	{
		North,
		NorthNorthEast,
		NorthEast,
		EastNorthEast,
		East,
		EastSouthEast,
		SouthEast,
		SouthSouthEast,
		South,
		SouthSouthWest,
		SouthWest,
		WestSouthWest,
		West,
		WestNorthWest,
		NorthWest,
		NorthNorthWest,
	}

	public class Wind
	{
		/// <summary>
		/// For example, deg 90 gives floor(101.25 / 22.5) = 4, East, and deg 350 gives floor(16.05)
		/// = 16, which % 16 wraps to North. A missing deg reads as 0 and so as North.
		/// </summary>
		public Wind(JToken wind)
		{
			this.SpeedMetersPerSecond = wind.Value<double>("speed");
			// Sectors of 22.5° centred on each point, so North runs from 348.75° to 11.25°.
			this.Direction = (DirectionEnum)((int)Math.Floor((wind.Value<double>("deg") + 11.25) / 22.5) % 16);
		}

		public double SpeedMetersPerSecond { get; }
		public DirectionEnum Direction { get; }

		// The point's name in words, such as "North North East".
		public String directionEnumToString(DirectionEnum direction)
		{
			// The pattern matches the empty place between a lower-case and an upper-case letter,
			// so a space is inserted and nothing is removed.
			return Regex.Replace(direction.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
		}
	}

	public class Sys
	{
		public Sys(JToken sys)
		{
			this.Sunrise = DateTimeOffset.FromUnixTimeSeconds(sys.Value<long>("sunrise")).UtcDateTime;
			this.Sunset = DateTimeOffset.FromUnixTimeSeconds(sys.Value<long>("sunset")).UtcDateTime;
		}

		public DateTime Sunrise { get; }
		public DateTime Sunset { get; }
	}

	public class Clouds
	{
		public Clouds(JToken clouds)
		{
			this.All = clouds.Value<double>("all");
		}

		// Cloud cover in percent.
		public double All { get; }
	}
}
