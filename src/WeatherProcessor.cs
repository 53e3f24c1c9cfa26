/*
 * Pulls current weather, and optionally forecasts, from OpenWeather for each configured city and
 * mirrors the results as items under an "OpenWeather" folder in an EWS server. Execute_Subclass
 * first checks the connection and starts the server if needed. It then finds or creates the root
 * folder and, for each city, creates or updates a container keyed by "OpenWeather/<city>". A
 * second pass, chosen by ForcastData, handles forecasts under keys with " 5 Day Forecast" or " 16
 * Day Forecast" appended. CreateEwsServer supplies the adapter that DataAdapter refers to.
 */
using SxL.Common;
using Ews.Common;
using Mongoose.Common;
using Mongoose.Ews.Server.Data;
using OpenWeatherAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace BRARETIA.OpenWeatherConnector
{
	public class WeatherProcessor : WeatherProcessorBase
	{
		/// <summary>
		/// Starting with an empty list means the city loops run zero times rather than failing when
		/// no cities are configured.
		/// </summary>
		public WeatherProcessor() : base()
		{
			this.CityIdList = new List<String>();
		}

		/// <summary>
		/// Each entry is sent as-is to the queries and appended to the folder's AlternateId, so a
		/// duplicate entry looks up and updates the same container twice.
		/// </summary>
		[Required]
		[Mongoose.Common.Attributes.Tooltip("Provide the City ID's name or number for forcast required")]
		public List<String> CityIdList { get; set; }

		[Required]
		[DefaultValue("")]
		[Mongoose.Common.Attributes.Tooltip("API key for OpenWeather")]
		public String ApiKey { get; set; }

		public enum TpUnits
		{
			//Celcius
			Celcius = 1,
			//Farenheight
			Farenheight = 2,
			//Kelvin
			Kelvin = 3,
		}

		/// <summary>
		/// Passed unchanged to every create and update helper call below.
		/// </summary>
		[Required]
		[DefaultValue(TpUnits.Celcius)]
		[Mongoose.Common.Attributes.Tooltip("The temperature unit to host")]
		public TpUnits TemperatureUnits { get; set; }

		public enum ForcastType
		{
			Non = 1,
			FiveDay = 2,
			SixteenDay = 3,
			//Both
			Both = 4,
		}

		/// <summary>
		/// Non, the default, matches no case in the switch, so only current weather is fetched.
		/// </summary>
		[Required]
		[DefaultValue(ForcastType.Non)]
		[Mongoose.Common.Attributes.Tooltip("The forcast type required. Please check OpenWeather subscription rates.")]
		public ForcastType ForcastData { get; set; }

		protected override IEnumerable<Prompt> Execute_Subclass()
		{
			try
			{
				// When not connected, the run returns a single cannot-connect prompt and makes no
				// queries.
				if (!IsConnected)
					return new List<Prompt>() { CreateCannotConnectPrompt() };

				if (DataAdapter.Server.IsRunning == false)
				{
					DataAdapter.StartServer();
				}
			}
			catch (Exception ex)
			{
				// The exception is rethrown, so connection or startup failures end the run, unlike
				// forecast errors, which are only logged per city.
				Logger.LogError(LogCategory.Processor, "Error with end point: {0}", ex);
				throw;
			}

			// The root folder is matched by AlternateId, so it is created on the first run and
			// reused afterwards.
			var folderRoot = DataAdapter.ContainerItems.FirstOrDefault(x => x.AlternateId == "OpenWeather");
			if (folderRoot == null)
				folderRoot = DataAdapter.AddContainerItem("OpenWeather", "OpenWeather", "OpenWeather", EwsContainerTypeEnum.Folder, null);

			foreach (String city in this.CityIdList)
			{
				// Exceptions from this query are not caught here, so one failing city ends the
				// whole run; a request that is merely invalid is skipped without logging.
				CurrentQuery weather = new CurrentQuery(this.ApiKey, city);
				if (weather.ValidRequest)
				{
					Logger.LogDebug(LogCategory.Processor, "Succesfully read city id:" + city);
					// For city "London" the key is "OpenWeather/London"; finding it selects
					// update, otherwise create.
					var location = DataAdapter.ContainerItems.FirstOrDefault(x => x.AlternateId == (folderRoot.AlternateId + "/" + city));
					if (location == null)
					{
						HelperMethods.CreateLocation(DataAdapter, folderRoot, weather, city, this.TemperatureUnits);
					}
					else
					{
						HelperMethods.UpdateLocation(DataAdapter, location, weather, city, this.TemperatureUnits);
					}
				}
			}

			switch (this.ForcastData)
			{
				// Forecast results are not checked for ValidRequest, and each city has its own try
				// block, so a failure is logged and the loop moves on.
				case ForcastType.FiveDay:
					foreach (String city in this.CityIdList)
					{
						try
						{
							FiveDayQuery weather = new FiveDayQuery(this.ApiKey, city);
							// For "London" this looks for "OpenWeather/London 5 Day Forecast".
							var location = DataAdapter.ContainerItems.FirstOrDefault(x => x.AlternateId == (folderRoot.AlternateId + "/" + city + " 5 Day Forecast"));
							if (location == null)
							{
								HelperMethods.Create5Day(DataAdapter, folderRoot, weather, city, this.TemperatureUnits);
							}
							else
							{
								HelperMethods.Update5Day(DataAdapter, location, weather, city, this.TemperatureUnits);
							}
						}
						catch (Exception ex)
						{
							Logger.LogError(LogCategory.Processor, "Error with 5 day forcast: {0}", ex);
						}
					}
					break;

				case ForcastType.SixteenDay:
					foreach (String city in this.CityIdList)
					{
						try
						{
							SixteenDayQuery weather = new SixteenDayQuery(this.ApiKey, city);
							var location = DataAdapter.ContainerItems.FirstOrDefault(x => x.AlternateId == (folderRoot.AlternateId + "/" + city + " 16 Day Forecast"));
							if (location == null)
							{
								HelperMethods.Create16Day(DataAdapter, folderRoot, weather, city, this.TemperatureUnits);
							}
							else
							{
								HelperMethods.Update16Day(DataAdapter, location, weather, city, this.TemperatureUnits);
							}
						}
						catch (Exception ex)
						{
							Logger.LogError(LogCategory.Processor, "Error with 16 day forcast: {0}", ex);
						}
					}
					break;

				// Both fetches the 5 day and then the 16 day forecast for each city, in separate
				// try blocks so one failing does not skip the other.
				case ForcastType.Both:
					foreach (String city in this.CityIdList)
					{
						try
						{
							FiveDayQuery weather = new FiveDayQuery(this.ApiKey, city);
							var location = DataAdapter.ContainerItems.FirstOrDefault(x => x.AlternateId == (folderRoot.AlternateId + "/" + city + " 5 Day Forecast"));
							if (location == null)
							{
								HelperMethods.Create5Day(DataAdapter, folderRoot, weather, city, this.TemperatureUnits);
							}
							else
							{
								HelperMethods.Update5Day(DataAdapter, location, weather, city, this.TemperatureUnits);
							}
						}
						catch (Exception ex)
						{
							Logger.LogError(LogCategory.Processor, "Error with 5 day forcast: {0}", ex);
						}
						try
						{
							SixteenDayQuery weather = new SixteenDayQuery(this.ApiKey, city);
							var location = DataAdapter.ContainerItems.FirstOrDefault(x => x.AlternateId == (folderRoot.AlternateId + "/" + city + " 16 Day Forecast"));
							if (location == null)
							{
								HelperMethods.Create16Day(DataAdapter, folderRoot, weather, city, this.TemperatureUnits);
							}
							else
							{
								HelperMethods.Update16Day(DataAdapter, location, weather, city, this.TemperatureUnits);
							}
						}
						catch (Exception ex)
						{
							Logger.LogError(LogCategory.Processor, "Error with 16 day forcast: {0}", ex);
						}
					}
					break;
			}



			// An empty list means the run produced no prompts.
			return new List<Prompt>();
		}

		protected override EwsServerDataAdapter CreateEwsServer()
		{
			// Builds a new adapter from the configured server name, address and credentials.
			return EwsServerDataAdapter.ConnectNew(this.ServerName, this.EwsAddress, "", this.UserName, this.Password, true, true, "Mongoose.Ews.Server.dll", "Mongoose.Ews.Server.MongooseEwsServiceHost");
		}
	}
}
