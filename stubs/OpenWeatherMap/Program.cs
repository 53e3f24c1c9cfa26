// Stand-in for the OpenWeatherMap 2.5 web API: answers GET /data/2.5/weather, /data/2.5/forecast
// and /data/2.5/forecast/daily on http://127.0.0.1:<port>/ with the file
// <data folder>/<weather|forecast|forecast/daily>/<q or id>.json as it stands.
// Run: dotnet run --project stubs/OpenWeatherMap -- <port> <data folder>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace OpenWeatherMap
{
	public static class Program
	{
		private static readonly String[] Queries = { "weather", "forecast", "forecast/daily" };

		public static void Main(String[] args)
		{
			Start(int.Parse(args[0]), args[1]);
			Console.WriteLine("OpenWeatherMap stand-in on http://127.0.0.1:" + args[0] + "/data/2.5/");
			Thread.Sleep(Timeout.Infinite);
		}

		// Starts answering on a thread of its own, for the life of the process.
		public static void Start(int port, String dataFolder)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (true)
					Answer(listener.GetContext(), dataFolder);
			}) { IsBackground = true }.Start();
		}

		private static void Answer(HttpListenerContext context, String dataFolder)
		{
			String query = context.Request.Url.AbsolutePath.Replace("/data/2.5/", "");
			String city = context.Request.QueryString["q"] ?? context.Request.QueryString["id"];
			String file = Path.Combine(dataFolder, query, city + ".json");
			String body = "{\"cod\":\"404\",\"message\":\"city not found\"}";
			context.Response.StatusCode = 404;
			if (String.IsNullOrEmpty(context.Request.QueryString["appid"]))
			{
				context.Response.StatusCode = 401;
				body = "{\"cod\":401,\"message\":\"Invalid API key\"}";
			}
			else if (Array.IndexOf(Queries, query) >= 0 && city != null && File.Exists(file))
			{
				context.Response.StatusCode = 200;
				body = File.ReadAllText(file);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
