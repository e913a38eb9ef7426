/*
 * Wraps an account node from the REST navigation tree and exposes its feature flags, permission
 * checks, key/value properties, migration controls, templates, import batches and engagement
 * definitions. Most reads use the node's extended properties (Node.AccountExProperties), while the
 * migration and template members first fetch the node again and apply it with RefreshWith. Import
 * properties, client features and the engagement list are fetched or built once and then held in
 * fields, and ClearCache resets only the import properties. Property, template, engagement and
 * batch calls build request paths under fixed roots from the account Name or Id and send
 * builder-made requests through the shared RestConnection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Core.Log;
using BelnoRen.Client;
using BelnoRen.Core;
using BelnoRen.Net;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;

namespace PelvaVio.Client.DataModel.Navigation
{
	public class AccountNode : ContainerNode
	{
		private static readonly ILog Logger = LogManager.GetLogger ();

		/// <summary>
		/// Root of per-account property paths, laid out as root/Name/domain/key by the property
		/// methods below.
		/// </summary>
		internal static readonly AbsolutePath AccountPropertyPath = new AbsolutePath("/nodes/account-property");
		internal static readonly AbsolutePath TemplateRootPath = new AbsolutePath("/nodes/template");
		internal static readonly AbsolutePath EngagementRootPath = new AbsolutePath("/nodes/entity-definition");
		internal static readonly AbsolutePath EngagementRootPath2 = new AbsolutePath("/nodes/entity-definition-2");

		public AccountNode(RestConnection conn, string name)
			: this(conn, NavigationRoot.RootPath.Append(name))
		{
		}

		internal AccountNode(RestConnection conn, AbsolutePath uri)
			: base (conn, uri)
		{
		}

		internal AccountNode(RestConnection conn, NodeResponse.Types.Message node)
			: base (conn, node)
		{
		}

		/// <summary>
		/// Lazily filled by ImportProperties and reset by ClearCache, so the next read fetches it
		/// from the server again.
		/// </summary>
		private AccountExtendedProperties.Types.ImportExtendedProperties _importProperties = null;

		protected override void ClearCache ()
		{
			_importProperties = null;

			base.ClearCache ();
		}

		/// <summary>
		/// Filled on first read and never reset, not even by ClearCache, so it keeps the storage
		/// location seen at that moment.
		/// </summary>
		private List<string> _clientFeatures = null;

		public List<string> ClientFeatures
		{
			get
			{
				if (_clientFeatures != null) 
					return _clientFeatures;

				_clientFeatures = new List<string> ();

				// Non-local accounts get all four client-side features, while local accounts get
				// an empty list. Reading IsLocal may refresh the node through StorageLocation.
				if (!IsLocal()) {
					_clientFeatures.Add ("FeatureSendLink");
					_clientFeatures.Add ("FeatureMappedDrive");
					_clientFeatures.Add ("FeatureOutlookPlugin");
					_clientFeatures.Add ("FeatureDownloadLink");
				}

				return _clientFeatures;
			}
		}

		/// <summary>
		/// Bit mask tested against Node.YourPermissions by CanUseFeatureAutoRefresh.
		/// </summary>
		private const int UseAutoRefresh = 0x00400000;
		public string[] Features
		{
			get
			{
				// Keeps only the keys whose value is true, then sorts them, so disabled or absent
				// features never appear in the result.
				var list = new List<string>();
				foreach (var kvp in Node.AccountExProperties.FeaturesList) {					
					if (kvp.Value) {
						list.Add(kvp.Key);
					}
				}
				list.Sort();
				return list.ToArray();
			}
		}

		/// <summary>
		/// Walks the container tree breadth-first and yields lazily. Each container's own vaults
		/// are yielded before its child containers are queued, so no request goes out until the
		/// caller enumerates.
		/// </summary>
		public IEnumerable<VaultNode> GetAllVaults(bool cached = true)
		{
			var todo = new Queue<ContainerNode>();
			todo.Enqueue(this);
			while (todo.Count > 0) {
				ContainerNode node = todo.Dequeue();
				foreach (var v in node.GetVaults(cached))
					yield return v;
				foreach (var c in node.GetContainers(cached))
					todo.Enqueue(c);
			}
		}

		public AccountExtendedProperties.Types.StorageLocation StorageLocation
		{
			get
			{
				// A missing storage location triggers a refresh of the node before it is read, so
				// this getter can cause a server round trip.
				if (!Node.AccountExProperties.HasStorageLocation)
					Refresh();
				return Node.AccountExProperties.StorageLocation;
			}
		}

		public bool IsFeatureFilesView => Node.AccountExProperties.FeaturesList.Any (f => f.Value && f.Key == "FeatureFilesView");

		public bool IsFeatureAccountingPackage => Node.AccountExProperties.FeaturesList.Any (f => f.Value && f.Key == "FeatureAccountingPackage");

		/// <summary>
		/// True whenever the key is present, even when its value is false, unlike
		/// IsFeatureAutoRefresh, which also needs the value set.
		/// </summary>
		public bool IsFeatureAutoRefreshKeyAvailable => Node.AccountExProperties.FeaturesList.Any (f => f.Key == "FeatureAutoRefresh");

		public bool IsFeatureLacerteProseriesIntegration => Node.AccountExProperties.FeaturesList.Any (f => f.Value && f.Key == "FeatureLacerteProseriesIntegration");

		public bool IsFeatureAutoRefresh => Node.AccountExProperties.FeaturesList.Any (f => f.Value && f.Key == "FeatureAutoRefresh");

		public bool CanUseFeatureAutoRefresh => (Node.YourPermissions & UseAutoRefresh) != 0;

		public bool IsFeatureDmsMigration => Node.AccountExProperties.FeaturesList.Any (f => f.Value && f.Key == "FeatureDmsMigration");

		public bool IsFeatureEsignature => Node.AccountExProperties.FeaturesList.Any (f => f.Value && f.Key == "FeatureEsignature");

		public bool IsFeatureSendLink => ClientFeatures.Contains ("FeatureSendLink");

		public bool IsFeatureMappedDrive=> ClientFeatures.Contains ("FeatureMappedDrive");

		public bool IsFeatureOutlookPlugin => ClientFeatures.Contains ("FeatureOutlookPlugin");

		public bool IsFeatureDownloadLink => ClientFeatures.Contains ("FeatureDownloadLink");

		/// <summary>
		/// Tests a single permission bit in Node.YourPermissions, much as CanUseFeatureAutoRefresh
		/// does.
		/// </summary>
		public bool CanCreateEntities => ((Node.YourPermissions & 32768) != 0) ? true : false;

		/// <summary>
		/// Builds the firm entity, attaches a carrier with fixed firm metadata as an extension, and
		/// sends it as an upsert keyed by this account's Id. The server response is cast to
		/// FirmEntity, so a response of any other type throws InvalidCastException.
		/// </summary>
		public Accounting.FirmEntity UpsertFirm(Objects.FirmInfo firmInfo)
		{
			var firmEntity = firmInfo.Build();

			var meta = new EntityMetaData.Builder {
				Name = "Firm",
				EntityDefinition = "BelnoRen.Accounting.Firm"
			}.Build ();

			var carrier = new EntityCarrier.Builder {
				MetaData = meta
			};

			firmEntity.SetExtension (carrier);

			var request = new CreateEntityRequest.Builder {
				Upsert = true,
				AccountId = new Identity.Builder {
					Domain = "BelnoRen",
					Type = "UID",
					Value = Id
				}.Build (),
				Entity = carrier.Build ()
			}.Build ();

			var response = Connection.CreateEntity (Accounting.AccountingRoot.RootPath.Append ("BelnoRen.Accounting.Firm").ToString(), request);

			return (Accounting.FirmEntity)response;
		}

		public IEnumerable<Objects.NamedValue> GetProperties(string domain, bool cached = true)
		{
			if (string.IsNullOrEmpty (domain))
				throw new ArgumentNullException ("domain");

			AbsolutePath u = AccountPropertyPath.Append(Name).Append(domain);
			// Fetches the domain node one level deep and keeps only children that carry property
			// data. Children without it are skipped, so an empty domain yields an empty sequence.
			NodeResponse.Types.Message node = Connection.FetchItem(u, cached, opt => {
				opt.Children = 1;
				opt.IncludeExtendedProperties = true;
			});
			return from m in node.ChildrenList where m.HasPropertyExProperties select new Objects.NamedValue(m.PropertyExProperties);
		}

		public string GetProperty(string domain, string name, bool cached = true)
		{
			if (string.IsNullOrEmpty (domain))
				throw new ArgumentNullException ("domain");
			if (string.IsNullOrEmpty (name))
				throw new ArgumentNullException ("name");
			AbsolutePath u = AccountPropertyPath.Append(Name).Append(domain).Append(name);
			try {
				NodeResponse.Types.Message node = Connection.FetchItem(u, cached, opt => {
					opt.Children = 1;
					opt.IncludeExtendedProperties = true;
				});
				// A node found without property data also gives null, the same as a missing node.
				if (node.HasPropertyExProperties)
					return node.PropertyExProperties.Value;
			} catch (Exception ex) {
				// Only "object not found" is turned into a null result, and every other failure is
				// rethrown to the caller.
				if (!ServerError.IsObjectNotFound (ex))
					throw;
			}
			return null;
		}

		public Objects.NamedValue SetProperty(string domain, string key, string value)
		{
			if (string.IsNullOrEmpty (domain))
				throw new ArgumentNullException ("domain");
			if (string.IsNullOrEmpty (key))
				throw new ArgumentNullException ("key");
			// An empty or null value is rejected, so clearing a property has to go through
			// DeleteProperty.
			if (string.IsNullOrEmpty (value))
				throw new ArgumentNullException ("value");
			AbsolutePath u = AccountPropertyPath.Append(Name).Append(domain).Append(key);
			var p = new Property.Builder().SetDomain (domain).SetKey (key).SetValue (value).Build ();
			// The PUT bypasses the cache. The read after it passes cached=false, so the returned
			// value is what the server stored rather than a stale cached copy.
			Connection.FetchItemBypassCache(u, new NodeOptions(), HttpMethods.PUT, p);
			var res = Connection.FetchItem (u, false, opt => {
				opt.Children = 1;
				opt.IncludeExtendedProperties = true;
			});
			var v = res.PropertyExProperties;
			return new Objects.NamedValue(v);
		}

		public void DeleteProperty(string domain, string key)
		{
			if (string.IsNullOrEmpty (domain))
				throw new ArgumentNullException ("domain");
			if (string.IsNullOrEmpty (key))
				throw new ArgumentNullException ("key");
			AbsolutePath u = AccountPropertyPath.Append(Name).Append(domain).Append(key);
			Connection.DeleteNode(u);
		}

		public Objects.MigrationSettings GetMigrationSettings(string domain)
		{
			return new Objects.MigrationSettings (this, domain);
		}

		public Objects.MigrationSettings ResetMigrationControl(string domain)
		{
			// force update
			Connection.UpdateNode(this.Uri, new ChangeNodeRequest.Builder()
				.SetUpdate(new UpdateNodeRequest.Builder()
					.SetResetMigrationControlForSource(domain)
				.Build ())
			.Build ());
				
			return new Objects.MigrationSettings (this, domain);
		}

		internal MigrationControl GetMigrationControl(string domain)
		{
			try {
				// clear cache, force fetch - exceptions can be thrown, catch and move on
				var node = Connection.FetchItem(this.Uri, false, n => { n.IncludeExtendedProperties = true; });
				RefreshWith(node);
			} catch {
			}

			var mc = Node.AccountExProperties.MigrationControlList.FirstOrDefault(m => m.Source == domain);
			// When no control exists for the source, a new one carrying only the Source is
			// returned, so callers never get null.
			return mc ?? new MigrationControl.Builder().SetSource(domain).Build();
		}

		internal void UpdateMigrationControl(MigrationControl value)
		{
			// make sure we have fresh and up to date settings on this node			
			var fetchedNode = Connection.FetchItem(this.Uri, false, n => { n.IncludeExtendedProperties = true; });
			RefreshWith(fetchedNode);

			var rule = Node.AccountExProperties.MigrationControlList.FirstOrDefault(m => m.Source == value.Source);
			// If the stored rule already equals the new value, no update request is sent.
			if (rule != null && rule.Equals(value))
				return;

			// update, but preserve anything we know we may have missed during the only-refresh-when-we-have-an-action 
			var newOnes = fetchedNode.AccountExProperties.MigrationControlList.Where(m => m.Source != value.Source).Concat(new MigrationControl[] { value });
			var outnode = Connection.UpdateNode(this.Uri, new ChangeNodeRequest.Builder()
					.SetUpdate(new UpdateNodeRequest.Builder()
						.AddRangeMigrationControl(newOnes)
						.SetUpdateMigrationControl(true)
					.Build ())
				.Build (), n => { 
					n.IncludeVersionProperties = true;
					n.IncludeExtendedProperties = true;
				});
			RefreshWith(outnode);
		}

		public TemplateList GetTemplates()
		{
			try {					
				// clear cache, force fetch - exceptions can be thrown, catch and move on
				var node = Connection.FetchItem(this.Uri, false, n => { n.IncludeExtendedProperties = true; });
				// The node is refreshed first so the selectors read next come from the server, and
				// a failed fetch falls back silently to the selectors already held.
				RefreshWith(node);
			} catch {
			}

			IList<TemplateSelector> selectors = this.Node.AccountExProperties.SelectorsList;
			// Reads the account's template tree two levels deep without the cache, then pairs it
			// with the selectors.
			NodeResponse.Types.Message templatesNode = Connection.FetchItem(TemplateRootPath.Append (Name), new NodeOptions {
				Children = 2,
				IncludeExtendedProperties = true
			}, false);
			return new TemplateList (selectors, templatesNode);
		}

		private AccountExtendedProperties.Types.ImportExtendedProperties ImportProperties
		{
			get
			{
				// Holds the last result, even a default one, until ClearCache resets it.
				if (_importProperties 
				    != null) 
					return _importProperties;

				try {
					var response = Connection.FetchItemBypassCache(Uri, new NodeOptions {
						IncludeExtendedProperties = true,
						IncludeImportProperties = true,
						IncludeVersionProperties = true
					});

					// A reply without import properties is treated as an error, so it goes through
					// the same fallback as a failed request.
					if (!response.AccountExProperties.HasImportExProperties) {
						throw new ServerErrorException("The server failed to respond with the expected properties.");
					}

					_importProperties = response.AccountExProperties.ImportExProperties;
				} catch(Exception ex) {
					// Any failure is logged and replaced by the default instance. Because that
					// default is stored, the request is not retried until ClearCache runs.
					Logger.Warn (ex);
					_importProperties = AccountExtendedProperties.Types
						.ImportExtendedProperties.DefaultInstance;
				}

				return _importProperties;
			}
		}

		public string PurchaseUri() {
			return ImportProperties.PurchaseUri;
		}

		public bool CanReplaceTemplates()
		{
			// Needs both the accounting package feature and the entity-creation permission before
			// the server's wizard flag is even consulted, so the import properties are not fetched
			// when either check fails.
			if (!IsFeatureAccountingPackage || !CanCreateEntities) {
				return false;
			}

			return ImportProperties.GettingStartedWizardAvailable;
		}

		public int RemainingDmsImports()
		{
			// A missing or negative count is reported as Int32.MaxValue. For example, -1 gives
			// Int32.MaxValue, and 5 gives 5.
			if (!ImportProperties.HasDmsImportsAvailable ||
				ImportProperties.DmsImportsAvailable < 0) {
				return Int32.MaxValue;
			}

			return ImportProperties.DmsImportsAvailable;
		}

		public int RemainingClientsAvailable()
		{
			if (!ImportProperties.HasClientsAvailable ||
				ImportProperties.ClientsAvailable < 0) {
				return Int32.MaxValue;
			}

			return ImportProperties.ClientsAvailable;
		}

		public void ReplaceTemplates(Objects.ITemplateUpdate template)
		{
			// Checked before saving, so a template is only written when CanReplaceTemplates allows
			// it.
			if (!CanReplaceTemplates()) {
				throw new NotSupportedException ("The account already contains custom templates or clients.");
			}

			template.Save (Connection, this);
		}

		public bool IsLocal()
		{
			return StorageLocation == AccountExtendedProperties.Types.StorageLocation.LOCAL;
		}

		public IEnumerable<ImportBatch> GetOpenBatches(string name, Objects.NamedValue[] props)
		{
			var request = new ImportBatchRequest.Builder ()
				.SetQueryBatch (new MigrationBatch.Builder()
					.SetStatus (MigrationBatch.Types.MigrationBatchStatus.MigrationBatchOpen)
					.SetSource (name)
					.AddRangeProperties ((props ?? new Objects.NamedValue[0]).Select(p => p.ToProperty ()))
				.Build ())
			.Build ();

			var node = ImportBatch.RootPath.Append(Id);
			// Posts the query to the batch root for this account Id and wraps each returned child
			// as an ImportBatch.
			var response = Connection.FetchItemBypassCache(node, new NodeOptions {
				Children = 1,
				IncludeExtendedProperties = false,
				IncludeVersionProperties = false
			}, HttpMethods.POST, request);

			return response.ChildrenList.Select (child => new ImportBatch (Connection, child));
		}

		public ImportBatch CreateImportSession(string name, Objects.NamedValue[] props)
		{
			var request = new ImportBatchRequest.Builder ()
				.SetStartBatch (new MigrationBatch.Builder()
					.SetSource (name)
					.AddRangeProperties (props.Select(p => p.ToProperty ()))
				.Build ())
			.Build ();

			var node = ImportBatch.RootPath.Append(Id);
			// A PUT to the same batch root starts the batch, and the reply node becomes the
			// returned session.
			var response = Connection.FetchItemBypassCache(node, new NodeOptions(), HttpMethods.PUT, request);

			return new ImportBatch (Connection, response);
		}

		/// <summary>
		/// Built on first read and never reset. A null fetch result leaves it empty, and that empty
		/// list is kept.
		/// </summary>
		List<Objects.EngagementDefinition> _engagementsList;
		public List<Objects.EngagementDefinition> EngagementsList {
			get
			{	
				if (_engagementsList != null)
					return _engagementsList;
				_engagementsList = new List<Objects.EngagementDefinition>();
				var uri = EngagementRootPath.Append(Name).Append("BelnoRen.Accounting.Firm")
					.Append("BelnoRen.Accounting.FirmClient");
				var options = new NodeOptions {
					Children = 3,
					IncludeExtendedProperties = true
				};
				// Fetches three levels under the firm-client definition path, allowing the cached
				// copy.
				var definitionsNode = Connection.FetchItem(uri, options, true);

				if(definitionsNode == null)
					return _engagementsList;

				foreach (var engagementdfnNode in definitionsNode.ChildrenList)
				{
					Objects.EngagementDefinition engagementdfn = new Objects.EngagementDefinition(engagementdfnNode, false, "");

					// Only monthly, quarterly or annual definitions are kept at the top level, and
					// all others are dropped along with their children.
					if (Objects.EngagementDefinitionType.IsMonthlyEngagement(engagementdfn)
						|| Objects.EngagementDefinitionType.IsQaurterlyEngagement (engagementdfn)
						|| Objects.EngagementDefinitionType.IsAnnualEngagement (engagementdfn))
					{
						foreach (var subengagementdfnNode in engagementdfnNode.ChildrenList)
						{	
							// Each child is built with the parent's name and attached only if it
							// is itself an engagement. The parent is added even when no child
							// qualifies.
							Objects.EngagementDefinition subengagement = new Objects.EngagementDefinition(subengagementdfnNode, true, engagementdfn.Name);
							if (Objects.EngagementDefinitionType.IsEngagement(subengagement))
							{
								engagementdfn.AddChild(subengagement);
							}
						}
						_engagementsList.Add (engagementdfn);
					}

				}
				return _engagementsList;
			}
		}
	}
}
