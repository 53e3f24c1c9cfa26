/*
 * Holds the EWS server settings that the weather processors share, each one required and preset by
 * [DefaultValue], and lazily gets the EWS data adapter they write to. The first read of
 * DataAdapter tries to join an existing server by name and credentials. When that throws, it asks
 * the subclass's CreateEwsServer for a new one. A success is cached on the instance, while a
 * double failure is logged and tried again on the next read.
 */
using SxL.Common;
using Mongoose.Common;
using Mongoose.Ews.Server.Data;
using Mongoose.Process;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace BRARETIA.OpenWeatherConnector
{
	public abstract class WeatherProcessorBase : Processor
	{
		private EwsServerDataAdapter dataAdapter;

		[Required]
		[DefaultValue("OpenWeather")]
		[Mongoose.Common.Attributes.Tooltip("The name of the EWS server that publishes the weather")]
		public String ServerName { get; set; }

		[Required]
		[DefaultValue("http://localhost:5300/OpenWeather")]
		[Mongoose.Common.Attributes.Tooltip("The address of the EWS server")]
		public String EwsAddress { get; set; }

		[Required]
		[DefaultValue("admin")]
		[Mongoose.Common.Attributes.Tooltip("The user name of the EWS server")]
		public String UserName { get; set; }

		[Required]
		[DefaultValue("Admin!23")]
		[Mongoose.Common.Attributes.Tooltip("The password of the EWS server")]
		public String Password { get; set; }

		protected abstract EwsServerDataAdapter CreateEwsServer();

		// The EWS server named by the settings, or a new one when there is none. It stays null when
		// neither can be had.
		protected EwsServerDataAdapter DataAdapter
		{
			get
			{
				if (dataAdapter == null)
				{
					try
					{
						dataAdapter = EwsServerDataAdapter.ConnectExisting(this.ServerName, this.UserName, this.Password);
					}
					catch (Exception existingEx)
					{
						try
						{
							dataAdapter = CreateEwsServer();
						}
						catch (Exception newEx)
						{
							Logger.LogError(LogCategory.Processor, "Cannot connect to EWS server {0}: {1} {2}", this.ServerName, existingEx.Message, newEx.Message);
						}
					}
				}
				return dataAdapter;
			}
		}

		protected bool IsConnected
		{
			// Reading this makes the connection attempt whenever none has succeeded yet.
			get { return DataAdapter != null; }
		}

		protected Prompt CreateCannotConnectPrompt()
		{
			return new Prompt { Message = "No EWS server could be reached: " + this.ServerName, Severity = PromptSeverity.Error };
		}
	}
}
