// Stand-in for the processor host's SDK: the EWS server's data adapter and its items, kept in
// memory by server name for the life of the process. No EWS (SOAP) endpoint is served.
using System;
using System.Collections.Generic;
using System.Linq;
using Ews.Common;

namespace Ews.Common
{
	public enum EwsContainerTypeEnum
	{
		Folder,
		Normal,
	}

	public enum EwsValueTypeEnum
	{
		String,
		Double,
		Date,
	}

	public enum EwsValueWriteableEnum
	{
		ReadOnly,
	}

	public enum EwsValueForceableEnum
	{
		Forceable,
	}

	public enum EwsValueStateEnum
	{
		Good,
	}
}

namespace Mongoose.Ews.Server.Data
{
	public class EwsContainerItem
	{
		public String AlternateId { get; internal set; }
		public String Name { get; internal set; }
		public String Description { get; internal set; }
		public EwsContainerTypeEnum Type { get; internal set; }
		public EwsContainerItem Parent { get; internal set; }
	}

	public class EwsValueItem
	{
		public String AlternateId { get; internal set; }
		public String Name { get; internal set; }
		public String Description { get; internal set; }
		public EwsValueTypeEnum Type { get; internal set; }
		public String Unit { get; internal set; }
		public EwsContainerItem Parent { get; internal set; }
		public object Value { get; internal set; }
	}

	// One EWS server: its credentials, whether it runs, and its items.
	public class EwsServer
	{
		internal EwsServer(String userName, String password)
		{
			this.UserName = userName;
			this.Password = password;
		}

		internal String UserName { get; }
		internal String Password { get; }
		internal List<EwsContainerItem> ContainerItems { get; } = new List<EwsContainerItem>();
		internal List<EwsValueItem> ValueItems { get; } = new List<EwsValueItem>();
		public bool IsRunning { get; internal set; }
	}

	public class EwsServerDataAdapter
	{
		private static readonly Dictionary<String, EwsServer> Servers = new Dictionary<String, EwsServer>();

		private EwsServerDataAdapter(EwsServer server)
		{
			this.Server = server;
		}

		public EwsServer Server { get; }
		public IEnumerable<EwsContainerItem> ContainerItems { get { return Server.ContainerItems; } }
		public IEnumerable<EwsValueItem> ValueItems { get { return Server.ValueItems; } }

		// Makes a new server that is not running yet; a name that is taken is refused.
		public static EwsServerDataAdapter ConnectNew(String serverName, String address, String realm, String userName, String password, bool useBasicAuthentication, bool useDigestAuthentication, String hostAssembly, String hostType)
		{
			lock (Servers)
			{
				if (Servers.ContainsKey(serverName))
					throw new ApplicationException("An EWS server named " + serverName + " exists already");
				Servers.Add(serverName, new EwsServer(userName, password));
				return new EwsServerDataAdapter(Servers[serverName]);
			}
		}

		public static EwsServerDataAdapter ConnectExisting(String serverName, String userName, String password)
		{
			lock (Servers)
			{
				EwsServer server;
				if (!Servers.TryGetValue(serverName, out server))
					throw new ApplicationException("There is no EWS server named " + serverName);
				if (server.UserName != userName || server.Password != password)
					throw new ApplicationException("The user name or password is wrong for EWS server " + serverName);
				return new EwsServerDataAdapter(server);
			}
		}

		public void StartServer()
		{
			Server.IsRunning = true;
		}

		public EwsContainerItem AddContainerItem(String alternateId, String name, String description, EwsContainerTypeEnum type, EwsContainerItem parent)
		{
			if (Server.ContainerItems.Any(x => x.AlternateId == alternateId))
				throw new ApplicationException("A container with AlternateId " + alternateId + " exists already");
			var item = new EwsContainerItem { AlternateId = alternateId, Name = name, Description = description, Type = type, Parent = parent };
			Server.ContainerItems.Add(item);
			return item;
		}

		/// <summary>
		/// The writeable, forceable and state arguments are dropped in this stub, so its items
		/// carry none of them, unlike the SDK's value items, which keep them.
		/// </summary>
		public EwsValueItem AddValueItem(String alternateId, String name, String description, EwsValueTypeEnum type, EwsValueWriteableEnum writeable, EwsValueForceableEnum forceable, EwsValueStateEnum state, String unit, EwsContainerItem parent)
		{
			if (Server.ValueItems.Any(x => x.AlternateId == alternateId))
				throw new ApplicationException("A value with AlternateId " + alternateId + " exists already");
			var item = new EwsValueItem { AlternateId = alternateId, Name = name, Description = description, Type = type, Unit = unit, Parent = parent };
			Server.ValueItems.Add(item);
			return item;
		}

		public void ModifyValueItemValue(EwsValueItem item, object value)
		{
			item.Value = value;
		}
	}
}
