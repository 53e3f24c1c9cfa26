using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net.Http;

namespace OpenWeatherAPI
{
	// Sends the connector's requests to the OpenWeatherMap 2.5 web API, or to the address in
	// OPENWEATHERMAP_URL when that is set.
	internal static class OpenWeatherClient
	{
		private static readonly HttpClient Client = new HttpClient();

		// The answer to GET <address><query> for the city, as a city id when it is all digits and
		// else as a name; null when there is no answer.
		internal static JObject Get(String query, String apiKey, String city)
		{
			String address = Environment.GetEnvironmentVariable("OPENWEATHERMAP_URL") ?? "http://api.openweathermap.org/data/2.5/";
			String cityParameter = city.Length > 0 && city.All(Char.IsDigit) ? "id=" : "q=";
			try
			{
				HttpResponseMessage response = Client.GetAsync(address + query + cityParameter + Uri.EscapeDataString(city) + "&appid=" + Uri.EscapeDataString(apiKey)).Result;
				return JObject.Parse(response.Content.ReadAsStringAsync().Result);
			}
			catch (Exception)
			{
				return null;
			}
		}

		// The list of a forecast answer; throws with the service's message when there is none.
		internal static JArray GetForecast(String query, String apiKey, String city)
		{
			JObject answer = Get(query, apiKey, city);
			if (answer == null || !(answer["list"] is JArray))
				throw new InvalidOperationException("No forecast for " + city + ": " + (answer == null ? "no answer" : (String)answer["message"]));
			return (JArray)answer["list"];
		}
	}
}
