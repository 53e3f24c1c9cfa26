/*
 * Runs WeatherProcessor end to end through Execute. Write sets the weather service's answers, and
 * Server, Point and Number read back the EWS server that results. Each test uses its own server
 * name because the servers live in one process-wide table. The tests check which folders and
 * points are made, their converted values, and that a later run updates the points in place.
 */
using Mongoose.Common;
using System;
using System.Linq;
using Xunit;
using static BRARETIA.OpenWeatherConnector.Tests.WeatherService;

namespace BRARETIA.OpenWeatherConnector.Tests
{
	// Each job of the connector, run through WeatherProcessor.Execute() as the host calls it.
	public class JobTests
	{
		[Fact]
		public void ARunThatCannotConnectAnswersWithThePromptAndWritesNothing()
		{
			Write("weather", "Oslo", Current(280.15, 0));
			// With no cities, the run leaves only the root container, and it marks the server as
			// running.
			Processor("Guarded", WeatherProcessor.ForcastType.Non).Execute();
			var adapter = Server("Guarded");
			Assert.True(adapter.Server.IsRunning);

			var intruder = Processor("Guarded", WeatherProcessor.ForcastType.Both, "Oslo");
			intruder.Password = "wrong";
			// With the wrong password the existing server refuses to connect and no other server
			// is had, so the run gives one Error prompt.
			Prompt prompt = Assert.Single(intruder.Execute());
			Assert.Equal(PromptSeverity.Error, prompt.Severity);
			// Only the root folder from the first run exists; the refused run made no Oslo folder.
			Assert.Equal(new[] { "OpenWeather" }, adapter.ContainerItems.Select(x => x.AlternateId));
			Assert.Empty(adapter.ValueItems);
		}

		[Fact]
		public void CurrentWeatherIsPublishedForEachKnownCityAndUpdatedOnLaterRuns()
		{
			Write("weather", "Lyon", Current(293.15, 90));
			Write("weather", "1001", Current(283.15, 180));
			// An answer with no main block leaves the temperatures, humidity and pressure empty.
			Write("weather", "Bare", Current(283.15, 0).Replace("\"main\"", "\"none\""));
			// Atlantis has no answer, so it gets no folder, and it gives no prompt.
			Assert.Empty(Processor("Current", WeatherProcessor.ForcastType.Non, "Lyon", "1001", "Bare", "Atlantis").Execute());

			var adapter = Server("Current");
			Assert.Equal(new[] { "OpenWeather", "OpenWeather/Lyon", "OpenWeather/1001", "OpenWeather/Bare" }, adapter.ContainerItems.Select(x => x.AlternateId));
			// There are 13 points for each answered city: position, three temperatures, humidity,
			// pressure, wind speed and direction, sun times, visibility and cloud cover. Bare also
			// gets all 13, though it has no main block.
			Assert.Equal(39, adapter.ValueItems.Count());
			// Coordinates are stored as ToString text, so the expected text is made in the same
			// culture-dependent way.
			Assert.Equal((-0.13).ToString(), Point(adapter, "OpenWeather/Lyon/longitude").Value);
			Assert.Equal(51.51.ToString(), Point(adapter, "OpenWeather/Lyon/latitude").Value);
			// 293.15 − 273.15 = 20 °C; the answer's minimum and maximum lie one kelvin on either
			// side, which gives 19 and 21.
			Assert.Equal(20, Number(adapter, "OpenWeather/Lyon/temperature"), 6);
			Assert.Equal(19, Number(adapter, "OpenWeather/Lyon/minTemperature"), 6);
			Assert.Equal(21, Number(adapter, "OpenWeather/Lyon/maxTemperature"), 6);
			Assert.Equal(81, Number(adapter, "OpenWeather/Lyon/humidity"));
			Assert.Equal(1012, Number(adapter, "OpenWeather/Lyon/pressure"));
			Assert.Equal(4.1, Number(adapter, "OpenWeather/Lyon/windSpeed"));
			Assert.Equal(new DateTime(2026, 12, 13, 7, 59, 0), Point(adapter, "OpenWeather/Lyon/sunUp").Value);
			Assert.Equal(new DateTime(2026, 12, 13, 15, 51, 0), Point(adapter, "OpenWeather/Lyon/sunDown").Value);
			Assert.Equal(9000, Number(adapter, "OpenWeather/Lyon/visibility"));
			Assert.Equal(75, Number(adapter, "OpenWeather/Lyon/cloudCover"));
			Assert.Equal("East", Point(adapter, "OpenWeather/Lyon/windDirection").Value);
			Assert.Equal(10, Number(adapter, "OpenWeather/1001/temperature"), 6);
			Assert.Equal("South", Point(adapter, "OpenWeather/1001/windDirection").Value);

			// A later run, by a processor with the same settings, writes the new values in place.
			Write("weather", "Lyon", Current(295.15, 270));
			// A new instance has no cached adapter, so it joins the existing server by name and
			// has to reuse its items, because a second item with the same AlternateId is refused.
			Processor("Current", WeatherProcessor.ForcastType.Non, "Lyon", "1001", "Bare", "Atlantis").Execute();
			Assert.Equal(4, adapter.ContainerItems.Count());
			Assert.Equal(39, adapter.ValueItems.Count());
			Assert.Equal(22, Number(adapter, "OpenWeather/Lyon/temperature"), 6);
			Assert.Equal(21, Number(adapter, "OpenWeather/Lyon/minTemperature"), 6);
			// 295.15 K gives 22 °C, and deg 270 gives floor(281.25 / 22.5) = 12, West.
			Assert.Equal("West", Point(adapter, "OpenWeather/Lyon/windDirection").Value);
		}

		[Fact]
		public void TheFiveDayForecastHasAFolderForEachThreeHourStep()
		{
			// An entry with nothing in it, last on the first run and first on the next, leaves its points as they are.
			Write("forecast", "Porto", FiveDay(280.15, 281.15).Replace("]}", ",{}]}"));
			var processor = Processor("FiveDay", WeatherProcessor.ForcastType.FiveDay, "Porto");
			processor.Execute();

			var adapter = Server("FiveDay");
			String folder = "OpenWeather/Porto 5 Day Forecast";
			// Step n gets the suffix +3n:00. The two filled entries and the empty third one give
			// +3:00, +6:00 and +9:00, so the empty entry still gets a folder.
			Assert.Equal(new[] { "OpenWeather", folder, folder + "+3:00", folder + "+6:00", folder + "+9:00" }, adapter.ContainerItems.Select(x => x.AlternateId));
			// Ten points for each step (3 × 10 = 30): three temperatures, humidity, pressure, wind
			// speed, cloud cover, direction, description and outlook.
			Assert.Equal(30, adapter.ValueItems.Count());
			Assert.Equal(7, Number(adapter, folder + "+3:00/temperature"), 6);
			Assert.Equal(6, Number(adapter, folder + "+3:00/minTemperature"), 6);
			Assert.Equal(8, Number(adapter, folder + "+3:00/maxTemperature"), 6);
			Assert.Equal(70, Number(adapter, folder + "+3:00/humidity"));
			Assert.Equal(1010, Number(adapter, folder + "+3:00/pressure"));
			Assert.Equal(3.5, Number(adapter, folder + "+3:00/windSpeed"));
			Assert.Equal(40, Number(adapter, folder + "+3:00/cloudCover"));
			Assert.Equal("South", Point(adapter, folder + "+3:00/windDirection").Value);
			Assert.Equal("light rain", Point(adapter, folder + "+3:00/description").Value);
			Assert.Equal("Rain", Point(adapter, folder + "+3:00/outlook").Value);
			Assert.Equal(8, Number(adapter, folder + "+6:00/temperature"), 6);

			Write("forecast", "Porto", FiveDay(282.15, 283.15).Replace("[{\"main\":{", "[{},{\"main\":{"));
			// The empty entry now comes first, so +3:00 keeps its old values, 282.15 K lands in
			// +6:00 as 9 °C, and 283.15 + 1 K gives the +9:00 maximum of 11.
			processor.Execute();
			Assert.Equal(5, adapter.ContainerItems.Count());
			Assert.Equal(30, adapter.ValueItems.Count());
			Assert.Equal(9, Number(adapter, folder + "+6:00/temperature"), 6);
			Assert.Equal(11, Number(adapter, folder + "+9:00/maxTemperature"), 6);
		}

		[Fact]
		public void TheSixteenDayForecastHasAFolderForEachDay()
		{
			// An entry with nothing in it, last on the first run and first on the next, leaves its points as they are.
			Write("forecast/daily", "Faro", SixteenDay(288.15, 290.15).Replace("]}", ",{}]}"));
			var processor = Processor("SixteenDay", WeatherProcessor.ForcastType.SixteenDay, "Faro");
			processor.Execute();

			var adapter = Server("SixteenDay");
			String folder = "OpenWeather/Faro 16 Day Forecast";
			// Day n gets the suffix +n day, and the empty third entry gets one too.
			Assert.Equal(new[] { "OpenWeather", folder, folder + "+1 day", folder + "+2 day", folder + "+3 day" }, adapter.ContainerItems.Select(x => x.AlternateId));
			// Twelve points for each day: six day-part temperatures, humidity, pressure, wind
			// speed, cloud cover, description and outlook.
			Assert.Equal(36, adapter.ValueItems.Count());
			// 288.15 K gives 15 °C; the other parts sit a few kelvin away, giving a minimum of 10,
			// a maximum of 20, evening 14, morning 12 and night 11.
			Assert.Equal(15, Number(adapter, folder + "+1 day/daytemperature"), 6);
			Assert.Equal(10, Number(adapter, folder + "+1 day/minTemperature"), 6);
			Assert.Equal(20, Number(adapter, folder + "+1 day/maxTemperature"), 6);
			Assert.Equal(14, Number(adapter, folder + "+1 day/evetemperature"), 6);
			Assert.Equal(12, Number(adapter, folder + "+1 day/mornTemperature"), 6);
			Assert.Equal(11, Number(adapter, folder + "+1 day/nightTemperature"), 6);
			Assert.Equal(60, Number(adapter, folder + "+1 day/humidity"));
			Assert.Equal(1020, Number(adapter, folder + "+1 day/pressure"));
			Assert.Equal(2.5, Number(adapter, folder + "+1 day/windSpeed"));
			Assert.Equal(10, Number(adapter, folder + "+1 day/cloudCover"));
			Assert.Equal("clear sky", Point(adapter, folder + "+1 day/description").Value);
			Assert.Equal("Clear", Point(adapter, folder + "+1 day/outlook").Value);
			Assert.Equal(17, Number(adapter, folder + "+2 day/daytemperature"), 6);

			Write("forecast/daily", "Faro", SixteenDay(291.15, 293.15).Replace("[{\"temp\"", "[{},{\"temp\""));
			// The empty entry now leads: 291.15 K goes to +2 day as 18 °C, and 293.15 K's night,
			// four kelvin lower, goes to +3 day as 16.
			processor.Execute();
			Assert.Equal(5, adapter.ContainerItems.Count());
			Assert.Equal(36, adapter.ValueItems.Count());
			Assert.Equal(18, Number(adapter, folder + "+2 day/daytemperature"), 6);
			Assert.Equal(16, Number(adapter, folder + "+3 day/nightTemperature"), 6);
		}

		[Fact]
		public void BothForecastsRunForEachCityAndAFailedOneIsSkipped()
		{
			Write("forecast", "Bergen", FiveDay(280.15));
			Write("forecast/daily", "Bergen", SixteenDay(280.15));
			Write("forecast/daily", "Tromso", SixteenDay(270.15));
			// Tromso has no 5-day answer, so that forecast is skipped without a prompt, and its
			// 16-day one is still published.
			Assert.Empty(Processor("Both", WeatherProcessor.ForcastType.Both, "Tromso", "Bergen").Execute());

			var adapter = Server("Both");
			// Folders follow the order of the cities, and within each city the 5-day forecast
			// comes before the 16-day one.
			Assert.Equal(new[] { "OpenWeather", "OpenWeather/Tromso 16 Day Forecast", "OpenWeather/Tromso 16 Day Forecast+1 day", "OpenWeather/Bergen 5 Day Forecast", "OpenWeather/Bergen 5 Day Forecast+3:00", "OpenWeather/Bergen 16 Day Forecast", "OpenWeather/Bergen 16 Day Forecast+1 day" }, adapter.ContainerItems.Select(x => x.AlternateId));
		}
	}
}
