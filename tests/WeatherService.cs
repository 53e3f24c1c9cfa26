/*
 * Runs a local weather HTTP server on a free loopback port over a temporary folder, and builds the
 * JSON answers, processors and EWS lookups that tests use. Tests call Write to place an answer
 * file, run processors that reach the server through the OPENWEATHERMAP_URL variable, then read
 * values back from EWS servers by alternate id. The static constructor runs before any member is
 * first used, so the server is up before any Write or Processor call.
 */
using Mongoose.Ews.Server.Data;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace BRARETIA.OpenWeatherConnector.Tests
{
	// The OpenWeatherMap stand-in, started once on a free port of 127.0.0.1 and serving the answers
	// that the tests write; and the processors and EWS servers that the tests run and read.
	internal static class WeatherService
	{
		private static readonly String DataFolder = Directory.CreateTempSubdirectory().FullName;

		static WeatherService()
		{
			// Binding port 0 lets the operating system pick a free port, and stopping the listener
			// releases that port so the server can bind it.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			OpenWeatherMap.Program.Start(port, DataFolder);
			Environment.SetEnvironmentVariable("OPENWEATHERMAP_URL", "http://127.0.0.1:" + port + "/data/2.5/");
		}

		internal static void Write(String query, String city, String answer)
		{
			Directory.CreateDirectory(Path.Combine(DataFolder, query));
			// Each answer is stored at DataFolder/query/city.json, and writing the same query and
			// city again overwrites it.
			File.WriteAllText(Path.Combine(DataFolder, query, city + ".json"), answer);
		}

		internal static String Current(double kelvin, double deg)
		{
			// Invariant formatting keeps a decimal point in every culture, and the minimum and
			// maximum are kelvin minus and plus one, so 280 gives 279 and 281.
			return FormattableString.Invariant($$$"""{"cod":200,"coord":{"lon":-0.13,"lat":51.51},"main":{"temp":{{{kelvin}}},"temp_min":{{{kelvin - 1}}},"temp_max":{{{kelvin + 1}}},"pressure":1012,"humidity":81},"visibility":9000,"wind":{"speed":4.1,"deg":{{{deg}}}},"clouds":{"all":75},"sys":{"sunrise":1797148740,"sunset":1797177060}}""");
		}

		internal static String FiveDay(params double[] kelvins)
		{
			// The list gets one entry per kelvin value, in argument order, and is empty when no
			// values are given.
			return "{\"cod\":\"200\",\"list\":[" + String.Join(",", kelvins.Select(kelvin => FormattableString.Invariant($$$"""{"main":{"temp":{{{kelvin}}},"temp_min":{{{kelvin - 1}}},"temp_max":{{{kelvin + 1}}},"pressure":1010,"humidity":70},"weather":[{"main":"Rain","description":"light rain"}],"clouds":{"all":40},"wind":{"speed":3.5,"deg":180}}"""))) + "]}";
		}

		internal static String SixteenDay(params double[] kelvins)
		{
			// Day is kelvin itself, while min, max, night, eve and morn are offset by -5, +5, -4,
			// -1 and -3, so 300 gives min 295 and max 305.
			return "{\"cod\":\"200\",\"list\":[" + String.Join(",", kelvins.Select(kelvin => FormattableString.Invariant($$$"""{"temp":{"day":{{{kelvin}}},"min":{{{kelvin - 5}}},"max":{{{kelvin + 5}}},"night":{{{kelvin - 4}}},"eve":{{{kelvin - 1}}},"morn":{{{kelvin - 3}}}},"pressure":1020,"humidity":60,"weather":[{"main":"Clear","description":"clear sky"}],"speed":2.5,"deg":90,"clouds":10}"""))) + "]}";
		}

		// A processor with the settings that the host would give it, on its own EWS server.
		internal static WeatherProcessor Processor(String server, WeatherProcessor.ForcastType forcast, params String[] cities)
		{
			return new WeatherProcessor { ServerName = server, EwsAddress = "http://localhost:5300/" + server, UserName = "admin", Password = "secret", ApiKey = "key", TemperatureUnits = WeatherProcessor.TpUnits.Celcius, ForcastData = forcast, CityIdList = cities.ToList() };
		}

		internal static EwsServerDataAdapter Server(String server)
		{
			return EwsServerDataAdapter.ConnectExisting(server, "admin", "secret");
		}

		internal static EwsValueItem Point(EwsServerDataAdapter adapter, String alternateId)
		{
			// Single throws unless exactly one value item has this alternate id.
			return adapter.ValueItems.Single(x => x.AlternateId == alternateId);
		}

		internal static double Number(EwsServerDataAdapter adapter, String alternateId)
		{
			return Convert.ToDouble(Point(adapter, alternateId).Value);
		}
	}
}
