/*
 * Keeps the per-account local-storage details for the signed-in user and checks that an account's
 * configured local folder really holds its data store. It caches one account at a time:
 * MakeSureDataIsCurrent compares the requested name with the cached one and, when they differ,
 * UpdateData fetches the account id and the local_storage_path property from the server.
 * ValidateLocalPath and WriteMetadata refresh through that check before touching the folder.
 * GetFilePath and GetAbsoluteFilePath use the cached id and path to place encrypted files. When
 * the connection comes online and signed in, every account whose storage is not CLOUD is
 * validated, and any that fails triggers a request to show its account properties.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using BelnoRen.Core;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Implementation.Transfers;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using BelnoRen.Net.Http;
using BelnoRen.Proto;


namespace PelvaVio.Client.Common.Implementation.Local
{
	[ServiceImplementation(ServiceLocation.Local, ServiceConfiguration.PerUserSession, typeof(ILocalMetadata))]
	internal class LocalMetadata : ILocalMetadata
	{
		/// <summary>
		/// The JSON shape of the data\meta file. Equality on Account and Version lets WriteMetadata
		/// skip rewriting a file that already matches.
		/// </summary>
		private class Metadata : IEquatable<Metadata>
		{
			public string Account { get; set; }

			public int Version { get; set; }

			public bool Equals(Metadata other) => 
				Account == other.Account && 
				Version == other.Version;
		}

		private static readonly ILog Logger = LogManager.GetLogger();


		/// <summary>
		/// These three fields cache a single account. _accountName is the key that
		/// MakeSureDataIsCurrent compares, and UpdateData fills the other two from the server.
		/// </summary>
		private string _localDataPath;
		private string _accountName;
		private string _accountId;


		/// <summary>
		/// Registering with the event broker is what lets OnConnectionChanged receive
		/// ConnectionChanged events.
		/// </summary>
		public LocalMetadata()
		{
			var eb = ServiceManager.Instance.Get<IEventBroker>();
			eb.RegisterSubscriber(this);	
		}

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
		public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
		{
			try
			{
				if (args.Data.SignInStatus is SignInStatus.SignedIn && args.Data.NetworkStatus is NetworkStatus.Online)
				{

					// Asks for the account list one level deep with extended properties, so each
					// child carries its storage location.
					var node = TransferProcess.DoWithRetry(new CurrentUserInfo(), HttpMethods.GET,
					new AbsolutePath("/nodes/pth"),
					new BelnoRen.Rest.NodeOptions {IncludeExtendedProperties = true, Children = 1 });

				foreach (var n in node.Message.ChildrenList)
				{
					// CLOUD accounts have no local folder to check.
					if (n.AccountExProperties.StorageLocation != AccountExtendedProperties.Types.StorageLocation.CLOUD)
					{
						try
						{
							ValidateLocalPath(n.Name);
						}
						catch (InvalidOperationException e)
						{
							// A bad folder is reported and the account properties request is
							// published with the account name, so the user can pick a folder. The
							// loop then goes on to the next account.
							Core.ExceptionHandling.Instance.OnError(e);
							ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler>("event://PelvaVio/ShowAccountProperties", n.Name, new EventArgs());
						}
					}
				}
			}
			}
			catch (Exception ex)
			{
				// Other failures, network ones included, are logged and not passed back to the
				// broker.
				Logger.Error(ex);
			}
		}

		public void ValidateLocalPath(string accountName, bool errorIfNoPath = false)
		{
			// Refreshing first makes sure _localDataPath and _accountId belong to accountName
			// before the checks run.
			MakeSureDataIsCurrent(accountName);
			ValidateLocalPath(accountName, _localDataPath, errorIfNoPath);
		}

		public void ValidateLocalPath(string accountName, string path, bool errorIfNoPath, bool onEntry = false)
		{
			// This overload reads the cached id and does not refresh it, so it relies on
			// MakeSureDataIsCurrent having run for the same account.
			var accountId = _accountId;
			if (!string.IsNullOrEmpty(path))
			{
				// Checks run in this order: length of at most 100, folder exists, meta names this
				// account, store files present. The first failure throws. onEntry switches the
				// wording to suit a folder the user has just picked rather than a configured one.
				if (path.Length > 100)
				{
					throw new InvalidOperationException("The folder path '" + path + "' that you have selected is too long. Please select a path that contains no more than 100 characters.");
				}
				if (!Directory.Exists(path))
				{
					if (onEntry)
					{
						throw new InvalidOperationException("The folder '" + path + "' that you have selected does not exist.");
					}
					throw new InvalidOperationException("Your BelnoRen account is configured for local storage in the folder '" + path + "', but this location does not appear to exist. Please ensure that this is the correct location and that your Windows user can access it. If needed, the folder location can be changed in the Account Properties dialog.");
				}
				var metadataFile = Path.Combine(path, "data\\meta");
				if (File.Exists(metadataFile))
				{
					var data = JsonConvert.DeserializeObject<Metadata>(File.ReadAllText(metadataFile));
					// A meta file from another account rejects the folder. A missing meta file is
					// left to the store check below.
					if (data.Account != accountId)
					{
						if (onEntry)
						{
							throw new InvalidOperationException("The folder '" + path + "' that you have selected is already bound to a different BelnoRen account. Please select a different folder.");
						}
						throw new InvalidOperationException("Your BelnoRen account is configured for local storage in the folder '" + path + "', but this location is bound to a different BelnoRen account. Please ensure that this is the correct location. If needed, the folder location can be changed in the Account Properties dialog.");
					}
				}
				// A usable store needs secure, data\meta and data\db.sqlite. With onEntry this
				// case throws ArgumentException, so handlers that catch only
				// InvalidOperationException let it through.
				if (!File.Exists(Path.Combine(path, "secure")) || !File.Exists(metadataFile) || !File.Exists(Path.Combine(path, "data\\db.sqlite")))
				{
					if (onEntry)
					{
						throw new ArgumentException("The folder '" + path + "' that you have selected does not appear to contain BelnoRen's data store. Please move or copy BelnoRen's data to this location and try again.");
					}
					throw new InvalidOperationException("Your BelnoRen account is configured for local storage in the folder '" + path + "' and BelnoRen is unable to open your data store. Please ensure that this is the correct location and that your Windows user can access it. If needed, the folder location can be changed in the Account Properties dialog.");
				}
			}
			else if (errorIfNoPath)
			{
				// An empty path is accepted unless errorIfNoPath is set.
				if (onEntry)
				{
					throw new InvalidOperationException("Please select a folder in which to store the files for your BelnoRen account.");
				}
				else
				{
					throw new InvalidOperationException("Your BelnoRen account is configured for local storage, but no storage location has been set up. Please use the Account Properties dialog to select a folder where your local data will be stored.");
				}
			}
		}

		/// <summary>
		/// Stamps the folder with the current account id and version 1. SetUpLocalDataPath re-reads
		/// the folder from the server, and the data directory is created if it is missing.
		/// </summary>
		public void WriteMetadata(string accountName)
		{
			MakeSureDataIsCurrent(accountName);
			var data = new Metadata { Account = _accountId, Version = 1 };
			var dataDir = Path.Combine(SetUpLocalDataPath(accountName), "data");
			var metadataFile = Path.Combine(dataDir, "meta");

			if (File.Exists(metadataFile))
			{
				var d = JsonConvert.DeserializeObject<Metadata>(File.ReadAllText(metadataFile));
				if (data.Equals(d))
				{
					return;
				}
			}

			if (!Directory.Exists(dataDir))
			{
				Directory.CreateDirectory(dataDir);
			}

			File.WriteAllText(metadataFile, JsonConvert.SerializeObject(data, Formatting.Indented));
		}

		/// <summary>
		/// Reads the local_storage_path property of the account held in _accountName, then caches
		/// and returns it. UpdateData sets that field before calling here. SV_ObjectNotFound means
		/// the property is not set; it yields null, which ValidateLocalPath treats as no path.
		/// </summary>
		public string SetUpLocalDataPath(string accountName)
		{
			try
			{
				var node = TransferProcess.DoWithRetry(new CurrentUserInfo(), HttpMethods.GET,
					new AbsolutePath("/nodes/account-property/" + _accountName + "/client.belnoren.com/local_storage_path"),
					new BelnoRen.Rest.NodeOptions { IncludeExtendedProperties = true });

				_localDataPath = node.Message.PropertyExProperties.Value;
			}
			catch (SV_ObjectNotFound)
			{
				_localDataPath = null;
				return null;
			}

			return _localDataPath;
		}

		/// <summary>
		/// Returns the cached path without refreshing it and without consulting accountName.
		/// </summary>
		public string GetLocalDataPath(string accountName) => _localDataPath;

		/// <summary>
		/// The Uuid from the account node's version properties becomes the id written to meta files
		/// and the top folder of encrypted file paths.
		/// </summary>
		public string SetUpAccountId(string accountName)
		{
			var node = TransferProcess.DoWithRetry(new CurrentUserInfo(), HttpMethods.GET,
					new AbsolutePath("/nodes/pth/" + _accountName),
					new BelnoRen.Rest.NodeOptions { IncludeVersionProperties = true });
			
			_accountId = node.Message.VersionExProperties.Uuid;
			return _accountId;
		}

		public string GetFilePath(string docVersionId, string accountName)
		{
			// The decoded id is read up to b[15], so it needs at least 16 bytes. Example: bytes 0a
			// 1b 2c 3d 4e 5f 60 71 give <accountId>\0a\1b\2c3d\4e5f6071. The next eight bytes, in
			// hex, then form the file name, followed by the fixed suffix.
			var b = Core.Utils.UniqueId.Decode(docVersionId);
			var sb = new System.Text.StringBuilder();
			sb.Append(_accountId);
			sb.Append('\\');
			sb.AppendFormat("{0:x2}\\{1:x2}\\{2:x2}{3:x2}\\{4:x2}{5:x2}{6:x2}{7:x2}", b[0], b[1], b[2], b[3], b[4], b[5], b[6], b[7]);
			sb.Append('\\');
			sb.AppendFormat("{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}{6:x2}{7:x2}-0000000000000000000.enc", b[8], b[9], b[10], b[11], b[12], b[13], b[14], b[15]);
			var str = sb.ToString();

			return Path.Combine("data\\enc", str);
		}

		public string GetAbsoluteFilePath(string docVersionId, string accountName) => Path.Combine(GetLocalDataPath(accountName), GetFilePath(docVersionId, accountName));
		/// <summary>
		/// Returns true when the cache already holds this account. Otherwise it reloads the cache,
		/// which takes two server requests, and returns false.
		/// </summary>
		public bool MakeSureDataIsCurrent(string accountName)
		{
			if (_accountName == accountName)
			{
				return true;
			}
			UpdateData(accountName);
			return false;
		}

		public void UpdateData(string accountName)
		{
			// The name is set first because both SetUp calls build their request paths from
			// _accountName.
			_accountName = accountName;
			SetUpAccountId(_accountName);
			SetUpLocalDataPath(_accountName);
		}
	}
}
