/*
 * Checks the rules directly: the chosen temperature unit on the current, 5-day and 16-day points,
 * the edges of the wind sectors, and how a refused key shows in CurrentQuery.
 */
using Newtonsoft.Json.Linq;
using OpenWeatherAPI;
using System;
using Xunit;
using static BRARETIA.OpenWeatherConnector.Tests.WeatherService;

namespace BRARETIA.OpenWeatherConnector.Tests
{
	// The rules that the jobs rest on.
	public class RuleTests
	{
		/// <summary>
		/// Fahrenheit: 293.15 × 9 / 5 − 459.67 = 68, and 295.15 gives 71.6; Kelvin values are kept
		/// as they are. Each unit uses its own city and server, so the cases share no items.
		/// </summary>
		[Theory]
		[InlineData(WeatherProcessor.TpUnits.Celcius, 20, 22, "°C")]
		[InlineData(WeatherProcessor.TpUnits.Farenheight, 68, 71.6, "°F")]
		[InlineData(WeatherProcessor.TpUnits.Kelvin, 293.15, 295.15, "K")]
		public void EachUnitGivesItsValuesAndLabelInEveryFolder(WeatherProcessor.TpUnits units, double first, double later, String label)
		{
			String city = "Units" + units;
			String[] points = { "OpenWeather/" + city + "/temperature", "OpenWeather/" + city + " 5 Day Forecast+3:00/temperature", "OpenWeather/" + city + " 16 Day Forecast+1 day/daytemperature" };
			Write("weather", city, Current(293.15, 0));
			Write("forecast", city, FiveDay(293.15));
			Write("forecast/daily", city, SixteenDay(293.15));
			var processor = Processor(city, WeatherProcessor.ForcastType.Both, city);
			processor.TemperatureUnits = units;
			processor.Execute();
			var adapter = Server(city);
			foreach (String point in points)
			{
				Assert.Equal(first, Number(adapter, point), 6);
				Assert.Equal(label, Point(adapter, point).Unit);
			}

			Write("weather", city, Current(295.15, 0));
			Write("forecast", city, FiveDay(295.15));
			Write("forecast/daily", city, SixteenDay(295.15));
			processor.Execute();
			foreach (String point in points)
				Assert.Equal(later, Number(adapter, point), 6);
		}

		[Fact]
		public void WindDirectionIsTheCompassPointWhoseSectorHoldsTheDegrees()
		{
			Func<String, String> point = deg =>
			{
				var wind = new Wind(JObject.Parse("{\"speed\":1,\"deg\":" + deg + "}"));
				return wind.directionEnumToString(wind.Direction);
			};
			// 348.75 + 11.25 = 360 gives sector 16, which wraps to North; 11.24 stays below 22.5,
			// while 11.25 reaches it; 225 gives 10.5, so sector 10; 348.74 gives 15.99, so sector
			// 15.
			Assert.Equal("North", point("348.75"));
			Assert.Equal("North", point("11.24"));
			Assert.Equal("North North East", point("11.25"));
			Assert.Equal("South West", point("225"));
			Assert.Equal("North North West", point("348.74"));
		}

		[Fact]
		public void ARefusedKeyIsNoValidRequest()
		{
			Write("weather", "Nantes", Current(280.15, 0));
			Assert.True(new CurrentQuery("key", "Nantes").ValidRequest);
			// An empty key is answered with cod 401, which fails the check for 200.
			Assert.False(new CurrentQuery("", "Nantes").ValidRequest);
		}
	}
}
