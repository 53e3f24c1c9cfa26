/*
 * Fetches a city's 3-hour forecast through OpenWeatherClient.GetForecast, which throws when the
 * answer has no list, and builds one Main5Day for each list entry in the answer's order. Each
 * entry reuses the Main, Wind and Clouds readers of the current weather, and each is left null
 * when its block is missing.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OpenWeatherAPI
{
	// The forecast of one city in 3-hour steps, one entry a step.
	public class FiveDayQuery
	{
		public FiveDayQuery(String apiKey, String city)
		{
			this.Main = OpenWeatherClient.GetForecast("forecast?", apiKey, city).Select(x => new Main5Day(x)).ToList();
		}

		public List<Main5Day> Main { get; }
	}

	public class Main5Day
	{
		public Main5Day(JToken entry)
		{
			this.Main = entry["main"] == null ? null : new Main(entry["main"]);
			this.Wind = entry["wind"] == null ? null : new Wind(entry["wind"]);
			this.Clouds = entry["clouds"] == null ? null : new Clouds(entry["clouds"]);
			this.Weathers = Weather.ListOf(entry);
		}

		public Main Main { get; }
		public Wind Wind { get; }
		public Clouds Clouds { get; }
		public List<Weather> Weathers { get; }
	}

	public class Weather
	{
		public Weather(JToken weather)
		{
			this.Main = (String)weather["main"];
			this.Description = (String)weather["description"];
		}

		// The entry's weather list, or null when it has none.
		internal static List<Weather> ListOf(JToken entry)
		{
			// An empty weather array gives an empty list, not null.
			return entry["weather"] == null ? null : entry["weather"].Select(x => new Weather(x)).ToList();
		}

		public String Main { get; }
		public String Description { get; }
	}
}
