/*
 * Keeps the client list for the selected firm, fetched in the background, filtered by tax type and
 * search words, sorted on request, and announced through property-change notifications. Setting
 * SelectedAccount clears the cached lists and runs BeginFetchClients on a thread-pool delegate.
 * That worker posts snapshots through the owner-supplied invoke delegate to OnClientsChanged,
 * which replaces the unfiltered array. FilteredClients is a lazy cache that every change resets to
 * null. Broker events about REST objects are turned into client create, modify and delete events,
 * which then edit the unfiltered array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CSharpTest.Net.Collections;
using Google.ProtocolBuffers;
using BelnoRen.Client;
using BelnoRen.Core;
using BelnoRen.Exceptions;
using BelnoRen.Net;
using BelnoRen.Proto;
using BelnoRen.Rest;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.DataModel.Controllers
{
	public class ClientViewController : INotifyPropertyChanged, IDisposable
	{
		static readonly ILog Logger = LogManager.GetLogger();
		/// <summary>
		/// Used to wrap network, IO and content-type failures as SVException in GetEngagementTypes
		/// and ReadNodeResponse.
		/// </summary>
		const int RequestFailedHResult = -520093687;
		readonly RestConnection _conn;
		readonly AccountingRoot _root;

		public ClientViewController(string currentClientId)
		{
			// Registering as subscriber is what routes broker events to the EventSubscription
			// methods below; Dispose unregisters both roles.
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);

			_previousClientId = currentClientId;
			_sortBy = "";
			_sortDesc = false;
			// A no-op delegate lets the fetch thread call _ownerInvoke without a null check before
			// an owner attaches.
			_ownerInvoke = delegate { };
			_progressEvent = null;
			_filteredClients = null;
			_unfilteredClients = null;
			PropertyChanged += delegate (object sender, PropertyChangedEventArgs args) 
				{ 
					Logger.DebugFormat("ClientView - Property changed: {0}", args.PropertyName);
				};
			try
			{
				// If the service lookup throws for any reason, a parameterless connection is used
				// instead.
				_conn = new RestConnection(ServiceManager.Get<IHttpRestService>());
			}
			catch
			{
				_conn = new RestConnection();
			}
			_root = _conn.AccountingRoot;
		}

		string _previousClientId;
		public string PreviousClientId
		{
			get { return _previousClientId; }
			set { _previousClientId = value; }
		}

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
			ServiceManager.Instance.Get<IEventBroker>().UnregisterPublisher(this);

			// Resetting to a no-op means a fetch still running after disposal posts to nothing.
			_ownerInvoke = delegate { };
			_filteredClients = null;
			_unfilteredClients = null;
			_conn.Dispose();
		}

		public delegate void OwnerBeginInvoke(Delegate f, params object[] args);

		Action<int> _progressEvent;
		public event Action<int> FetchProgress
		{
			// Adding replaces any earlier handler, so only the last subscriber gets progress
			// values; the final value is always 100.
			add { _progressEvent = value; }
			remove { _progressEvent -= value ; }
		}

		OwnerBeginInvoke _ownerInvoke;
		public event OwnerBeginInvoke OwnerInvoke
		{
			// Adding replaces the previous delegate; removing falls back to a no-op when
			// Delegate.Remove returns null, so _ownerInvoke is never null.
			add { _ownerInvoke = value; }
			remove { _ownerInvoke = (OwnerBeginInvoke)Delegate.Remove(_ownerInvoke, value) ?? delegate { }; }
		}

		public IEnumerable<FirmEntity> Accounts
		{
			// Queried again and sorted by name on each enumeration.
			get { return _root.GetFirms(true).OrderBy(n => n.Name); }
		}

		public RestObject Fetch(string uri)
		{
			return _conn.GetFromPath(uri);
		}

		public bool CanUseEsignature
		{
			get { return _selectedAccount != null && _selectedAccount.CanUseESignature; }
		}

		public bool CanRefresh
		{
			// True before any fetch has started and once the last asynchronous fetch has finished.
			get { return _asyncFetch == null || _asyncFetch.IsCompleted; }
		}

		public void RefreshAll()
		{
			// Clearing the selection makes a running fetch stop publishing, because
			// BeginFetchClients checks reference equality with _selectedAccount; reselecting
			// starts a new fetch. Each step swallows its exceptions so the account is still
			// reselected after a failed refresh.
			if (!CanRefresh)
				return;

			_filteredClients = null;
			var unfiltered = _unfilteredClients;
			var account = SelectedAccount;

			if (account != null)
			{
				try
				{
					SelectedAccount = null;
				}
				catch { }
				try 
				{
					_conn.ClearCache(null);
					account.Refresh();
				}
				catch { }
				try
				{
					SelectedAccount = account;
					// The setter just nulled the list; putting back the old snapshot keeps the
					// view filled until OnClientsChanged delivers new data.
					if (_unfilteredClients != unfiltered)
					{
						_unfilteredClients = unfiltered;
						OnPropertyChanged("Clients");
					}
				}
				catch { }
			}
		}

		string _selectedFolder;
		public string SelectedFolder
		{
			get { return _selectedFolder; }
			set
			{
				_selectedFolder = value;
				OnPropertyChanged("SelectedFolder");
			}
		}

		FirmEntity _selectedAccount;
		public FirmEntity SelectedAccount
		{
			get { return _selectedAccount; }
			set
			{
				// Caches and client selection are cleared before the new account is stored; a null
				// value starts no fetch, and the IAsyncResult is kept for CanRefresh.
				_filteredClients = null;
				_unfilteredClients = null;
				SelectedClient = null;

				_selectedAccount = value;
				if (value != null)
				{
					_asyncFetch = new Action<FirmEntity>(BeginFetchClients).BeginInvoke(value, null, null);
				}

				OnPropertyChanged("SelectedAccount");
				OnPropertyChanged("Clients");
			}
		}

		/// <summary>
		/// Reads clients into a buffer that grows by 256 each time it fills (256, 512, 768). At
		/// each fill it stops if the firm is no longer selected, and posts the buffer at most once
		/// every two seconds. The finally block always trims and posts a last snapshot with
		/// progress 100, even after an early return or an error.
		/// </summary>
		void BeginFetchClients(FirmEntity firm)
		{
			const int bulkSize = 256;
			// The GetClients callback stores its latest progress here, and it is read when a batch
			// is posted.
			var progress = new[] { 0 };
			int ix = 0;
			var scratch = new ClientEntity[bulkSize];

			try
			{
				var now = DateTime.UtcNow;
				foreach (var c in firm.GetClients(true, i => progress[0] = i))
				{
					scratch[ix++] = c;
					if (ix >= scratch.Length)
					{
						ClientEntity[] clients = null;
						if (!ReferenceEquals(_selectedAccount, firm))
							return;

						try
						{
							if (now.AddSeconds(2) < DateTime.UtcNow)
							{
								now = DateTime.UtcNow;
								// The buffer is full here; the growth below copies into a new
								// array, so later writes never touch the posted snapshot.
								_ownerInvoke(new Action<FirmEntity, ClientEntity[], int>(OnClientsChanged), firm, scratch, progress[0]);
							}
						}
						catch { /* ignored */ return; }

						clients = new ClientEntity[scratch.Length + bulkSize];
						scratch.CopyTo(clients, 0);
						scratch = clients;
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
				ExceptionHandling.Instance.OnErrorAsync(e);
			}
			finally
			{
				// For example, 300 clients leave a 512-slot buffer with ix at 300, which is
				// trimmed to 300 so no null slots reach the list.
				if (scratch.Length != ix)
					Array.Resize(ref scratch, ix);

				try
				{
					_ownerInvoke(new Action<FirmEntity, ClientEntity[], Int32>(OnClientsChanged), firm, scratch, 100);
				}
				catch { /* ignore */ }
			}
		}

		/// <summary>
		/// Runs on the owner's context and ignores results for a firm that is no longer selected.
		/// Example: with 512 clients already shown and a 256-entry partial batch, the first 256
		/// slots of a clone are overwritten and the remaining 256 are kept.
		/// </summary>
		void OnClientsChanged(FirmEntity firm, ClientEntity[] clients, Int32 progress)
		{
			if (ReferenceEquals(_selectedAccount, firm))
			{
				// 100% means the fetch is complete, use these clients passed in
				// less than that means it's still fetching, so combine with what we have 
				if (progress != 100 && _unfilteredClients != null && _unfilteredClients.Length >= clients.Length)
				{
					var newClients = (ClientEntity[])_unfilteredClients.Clone();
					clients.CopyTo(newClients, 0);
					_unfilteredClients = newClients;
				}
				else
				{
					_unfilteredClients = clients;
				}
				_filteredClients = null;
				OnPropertyChanged("Clients");
				if(_progressEvent != null)
					_progressEvent(progress);
			}
		}

		string _clientFilter;
		public string ClientFilter
		{
			get { return _clientFilter; }
			set
			{
				// The filtered cache is reset even when the value is unchanged.
				_filteredClients = null;
				if (_clientFilter != value)
				{
					_clientFilter = value;
					// Splits the filter into word-character runs, so "Smith, J." becomes ["Smith",
					// "J"]; null becomes an empty array, which matches every client.
					_clientFilterParts = Regex.Matches(_clientFilter ?? "", @"\w+").OfType<Match>().Select(m => m.Value).ToArray();
		
					OnPropertyChanged("ClientFilter");
					OnPropertyChanged("Clients");
				}
			}
		}

		string _clientTaxType;
		public string ClientTaxType
		{
			get { return _clientTaxType; }
			set
			{
				_filteredClients = null;
				_clientTaxType = value;
				OnPropertyChanged("ClientTaxType");
				OnPropertyChanged("Clients");
			}
		}

		/// <summary>
		/// Both members read the filtered cache and rebuild it if it was reset; an index out of
		/// range yields null.
		/// </summary>
		public int ClientCount { get { return FilteredClients.Count; } }
		public ClientEntity ClientByIx(int ix)
		{
			var clients = FilteredClients;
			return (clients != null && ix >= 0 && ix < clients.Count) ? clients[ix] : null;
		}

		public IEnumerable<EmployeeEntity> Employees
		{
			get
			{
				// Requires an account to be selected, since SelectedAccount is dereferenced
				// directly.
				return SelectedAccount.GetEmployees(true);
			}
		}

		public IEnumerable<ClientEntity> UnfilteredClients
		{
			get
			{
				return _unfilteredClients ?? Enumerable.Empty<ClientEntity>();
			}
		}

		IList<ClientEntity> FilteredClients
		{
			get
			{
				// The cache is read into a local once, so a reset on another thread does not turn
				// the returned value into null.
				var f = _filteredClients;
				if (f != null)
					return f;

				if(SelectedAccount != null)
				{
					var filtered = UnfilteredClients.Where(ClientMatches).ToArray();
					MergeSort.Sort(filtered, new ClientComparer(_sortBy, _sortDesc));
					f = filtered;
				} 
				else
				{
					f = new ClientEntity[0];
				}

				// With no account, an empty array is cached, so later reads do not filter again.
				_filteredClients = f;
				return f;
			}
		}

		public IEnumerable<ClientEntity> Clients
		{
			get
			{
				return SelectedAccount != null ? FilteredClients : Enumerable.Empty<ClientEntity>();
			}
		}

		ClientEntity _selectedClient;
		public ClientEntity SelectedClient
		{
			get { return _selectedClient; }
			set
			{
				// Changing the client clears the folder without a SelectedFolder notification; the
				// SelectedClient notification publishes the route with a null folder.
				if (!ReferenceEquals(_selectedClient, value))
				{
					_selectedClient = value;
					_selectedFolder = null;
					OnPropertyChanged("SelectedClient");
				}
			}
		}

		public string HighlightPath { get; set; }

		public bool HasClients
		{
			get { return ClientCount > 0; }
		}

		bool ClientMatches(ClientEntity c)
		{
			if(_clientTaxType != null)
			{
				var st = c.TypeQualifier;
				// An empty qualifier is compared as "[Unknown]", so a tax-type filter of
				// "[unknown]" selects those clients, since the comparison ignores case.
				if (String.IsNullOrEmpty(st)) st = "[Unknown]";
				if (!StringComparer.InvariantCultureIgnoreCase.Equals(st, _clientTaxType))
					return false;
			}

			// Every filter word must occur somewhere in SearchText; for example, ["ann", "12"]
			// matches "Joanne Smith 3125".
			return _clientFilterParts == null || _clientFilterParts.Length == 0 ||
			       _clientFilterParts.All(part => 0 <= c.SearchText.IndexOf(part, StringComparison.InvariantCultureIgnoreCase));
		}

		string[] _clientFilterParts;
		string _sortBy;
		bool _sortDesc;
		public void SortBy(string col)
		{
			// Choosing the same column again, ignoring case, flips the direction; a different
			// column resets it to ascending.
			_sortDesc = StringComparer.OrdinalIgnoreCase.Equals(_sortBy ?? "", col ?? "") ? !_sortDesc : false;
			_sortBy = col ?? "";
			// Only an existing cached array is sorted in place; otherwise the next FilteredClients
			// build uses the new settings.
			var filtered = _filteredClients as ClientEntity[];
			if (filtered != null)
			{
				lock (filtered)
				{
					MergeSort.Sort(filtered, new ClientComparer(_sortBy, _sortDesc));
					_filteredClients = filtered;
				}
			}

			OnPropertyChanged("Clients");
		}

		ClientEntity[] _unfilteredClients;
		IList<ClientEntity> _filteredClients;
		IAsyncResult _asyncFetch;

		public event PropertyChangedEventHandler PropertyChanged;

		[EventSubscription("event://PelvaVio/RestObjectChangedEvent")]
		public void OnRestObjectChangedEvent(object sender, RestObjectChangedEventArgs args)
		{
			// Each client change is loaded from the FirmClient path under the selected account and
			// republished as a ClientEntityChangedEvent for OnClientEntityChangedEvent. An unknown
			// change type throws and skips the remaining changes.
			foreach (var change in args.Where(change => change.IsEntity && change.EntityType == "BelnoRen.Accounting.Client"))
			{
				AbsolutePath uri = SelectedAccount.Uri.Append("BelnoRen.Accounting.FirmClient").Append(change.UniqueEntityId.UID);
				var entity = SelectedAccount.Connection.GetFromPath(uri.ToString());

				switch (change.Type)
				{
					case CollectionChangeAction.Create:
						ClientEntityChangedEventArgs.Publish(this, ClientEntityChangeType.Create, (ClientEntity)entity);
						break;
					case CollectionChangeAction.Update:
						entity.Refresh();
						ClientEntityChangedEventArgs.Publish(this, ClientEntityChangeType.Modify, (ClientEntity)entity);
						break;
					case CollectionChangeAction.Delete:
						ClientEntityChangedEventArgs.Publish(this, ClientEntityChangeType.Delete, (ClientEntity)entity);
						break;
					default:
						throw new ArgumentException();
				}
			};
		}

		[EventSubscription("event://PelvaVio/ClientEntityChangedEvent")]
		public void OnClientEntityChangedEvent(object sender, ClientEntityChangedEventArgs args)
		{
			// Nothing is applied until a list has been loaded. Create skips ids already present,
			// Modify moves the updated instance to the end, and Delete is passed to ClientRemoved
			// through the owner.
			var transaction = _unfilteredClients;
			if (transaction == null)
				return;

			ClientEntity[] newTransaction = null;
			switch (args.Type)
			{
				case ClientEntityChangeType.Create:
					if (transaction.Any(c => c.Id == args.Client.Id))
						return;
					newTransaction = transaction.Concat(new[] { args.Client }).ToArray();
					break;
				case ClientEntityChangeType.Modify:
					var updated = transaction.Where(c => c.Id != args.Client.Id);
					newTransaction = updated.Concat(new[] { args.Client }).ToArray();
					break;
				case ClientEntityChangeType.Delete:
					_ownerInvoke(new Action<string>(ClientRemoved), args.Client.Id);
					break;
				default:
					throw new ArgumentException();
			}

			if (newTransaction != null)
			{
				// The new array is stored only if no other thread replaced the list meanwhile;
				// otherwise this update is dropped.
				if (ReferenceEquals(transaction, Interlocked.CompareExchange(ref _unfilteredClients, newTransaction, transaction)))
				{
					try
					{
						_filteredClients = null;
						var invoke = _ownerInvoke;
						if (invoke != null)
							invoke(new Action(() => OnPropertyChanged("Clients")));
					}
					catch (Exception e)
					{
						Logger.Warn(e);
					}
				}
			}
		}
		
		void OnPropertyChanged(string propertyName)
		{
			try
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}

				// A client or folder change also publishes the current client name and folder;
				// exceptions from handlers are logged, not thrown.
				if (propertyName == "SelectedClient" || propertyName == "SelectedFolder")
				{
					var clientName = _selectedClient == null ? null : _selectedClient.Name;
					NotifyFileRouteUi(clientName, _selectedFolder);
				}
			}
			catch (Exception ex)
			{
				Logger.Warn("ClientView - Property changed: " + propertyName, ex);
			}
		}

		void NotifyFileRouteUi(string clientName, string folderName)
		{
			var route = new ConnectedDesktopSelectedClient
			{
				ClientName = clientName,
				SelectedFolder = folderName
			};

			ConnectedDesktopSelectedClientEventArgs.Publish(this, route);
		}

		/// <summary>
		/// Republishes the current client and folder without changing either.
		/// </summary>
		public void SyncSelectedClient()
		{
			if (_selectedClient != null)
				OnPropertyChanged("SelectedClient");
		}

		public ExportDataJob CreateExportData(IEnumerable<ClientEntity> eselection)
		{
			ClientEntity[] selection = eselection.ToArray();
			// The job receives the whole unfiltered list, not the filtered view, copied to an
			// array along with the selection.
			ClientEntity[] filtered = UnfilteredClients.ToArray();
			return new ExportDataJob(_conn, selection, filtered);
		}

		public void RefreshFirms()
		{
			try
			{
				// Calls GetFirms with false, unlike Accounts, which passes true; the result is
				// discarded and failures are ignored.
				_root.GetFirms(false);
			}
			catch { /*ignore*/ }
		}

		public void MergeClient(ClientEntity from, ClientEntity to)
		{
			to.MergeWith(from);
			// The source client is dropped from the local lists on the caller's thread, not
			// through the owner delegate.
			ClientRemoved(from.Id);
		}

		public void DeleteClient(ClientEntity selClient)
		{
			selClient.Delete();
			ClientRemoved(selClient.Id);
		}

		public SortedDictionary<string, NodeResponse.Types.Message> GetEngagementTypes()
		{
			// Entries are keyed by ApiName in ordinal order; a repeated ApiName makes Add throw.
			var result = new SortedDictionary<string, NodeResponse.Types.Message>(StringComparer.Ordinal);

			var path = new AbsolutePath("/nodes/entity-definition/" + SelectedAccount.Name + "/BelnoRen.Accounting.Firm/BelnoRen.Accounting.FirmClient");
			var options = new NodeOptions { Children = 1, IncludeExtendedProperties = true };

			for (
				int retries = 0; ; retries++
				)
			{
				// A new delegated protocol is built on each attempt, so the retry uses the rotated
				// subdomain.
				var dp = CreateDelegatedProtocol();
				try
				{
					IList<NodeResponse.Types.Message> children;
					NodeResponse reply = null;

					try
					{
						dp.DoVerb(BelnoRen.Net.Http.HttpMethods.GET, path, options, null,
								response =>
								{
									reply = ReadNodeResponse(response.Descriptor.Type, response.Stream);
								});
					}
					catch (System.Net.WebException e)
					{
						throw SVException.CreateFromHResult(RequestFailedHResult, e.Message);
					}
					catch (IOException e)
					{
						throw SVException.CreateFromHResult(RequestFailedHResult, e.Message);
					}

					children = reply.Message.ChildrenList;
					foreach (var c in children)
					{
						var apiName = c.EntityDefinitionExProperties.ApiName;
						result.Add(apiName, c);
					}

					return result;
				}
				catch (Exception x)
				{
					// Only maintenance and general-failure exceptions are retried, up to
					// RETRY_LIMIT attempts in total, with a random pause of 100 to 999 ms between
					// them.
					bool shouldRetry = retries + 1 < RetryHelper.RETRY_LIMIT
									   && (x is SV_MaintenanceException || x is SV_GeneralFailure);

					if (shouldRetry)
					{
						Logger.Warn(path.ToString(), x);
						DomainManager.RequestSubdomainSuffixRotation(dp.RootUri);
						System.Threading.Thread.Sleep(new Random().Next(100, 1000));
						continue;
					}
					throw;
				}
			}
		}

		static NodeResponse ReadNodeResponse(MediaType type, Stream stream)
		{
			var builder = NodeResponse.CreateBuilder();

			// Only protobuf replies are parsed; an HTML body is logged between two 80-character
			// rules before the error is thrown.
			if (!(type.Type.IsProtobuf))
			{
				if (type.Type.IsHtml)
				{
					var txt = new StreamReader(stream).ReadToEnd();
					Logger.DebugFormat("Unexpected text/html content:\r\n{0}\r\n{1}\r\n{0}", new string('=', 80), txt);
				}
				throw SVException.CreateFromHResult(RequestFailedHResult, "Unexpected content type: " + type);
			}

			ProtoSerializerNet cerealizer = new ProtoSerializerNet { MimeTypes = type.Type, Encoding = Encoding.UTF8 };
			cerealizer.Merge(builder, stream);
			var reply = builder.BuildPartial();

			// A parsed reply that reports failure is thrown as its own exception.
			if (null != reply && !reply.Error.Success)
				throw reply.Error.AsException();

			return reply;
		}

		public DelegatedProtocol CreateDelegatedProtocol()
		{
			// Builds a token cache for the current user's email and gets the protocol from it.
			var cache = new ClientTokenCache(UserInfo.Get().Email);
			if (null == cache)
			{
				throw new NetworkUnavailableException();
			}
			else
			{
				return cache.CreateDelegatedProtocol();
			}
		}

		void ClientRemoved(string id)
		{
			if (_unfilteredClients != null)
				_unfilteredClients = _unfilteredClients.Where(c => c.Id != id).ToArray();
			_filteredClients = null;
			OnPropertyChanged("Clients");
		}
	}
}
