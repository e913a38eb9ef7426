using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;
using BelnoRen.Net.Http;

namespace PelvaVio.Client.DataModel.Accounting
{
	/// <summary>
	/// An accounting firm (BelnoRen.Accounting.Firm): bound to one account of the vault, it holds
	/// the firm's clients and its employees.
	/// </summary>
	public class FirmEntity : EntityNode
	{
		public const string EntityName = "BelnoRen.Accounting.Firm";

		private AccountNode _account;

		internal FirmEntity(RestConnection conn, AbsolutePath uri) : base(conn, uri) { }

		internal FirmEntity(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node) { }

		public override string GetTypeName()
		{
			return "Firm";
		}

		public override void Refresh()
		{
			base.Refresh();
			_account = null;
		}

		protected Firm Firm { get { return Node.EntityExProperties.BelnoRen.Accounting.Firm; } }

		/// <summary>
		/// The account the firm is bound to; the firm node carries the account's extended
		/// properties, whose name is the account's path under /nodes/pth.
		/// </summary>
		public AccountNode Account
		{
			get { return _account ?? (_account = new AccountNode(Connection, Node.AccountExProperties.Name)); }
		}

		public override bool CanUseESignature
		{
			get { return Account.IsFeatureEsignature; }
		}

		protected EntityNode ClientsNode
		{
			get { return new EntityNode(Connection, Uri.Append("BelnoRen.Accounting.FirmClient")); }
		}

		protected EntityNode EmployeesNode
		{
			get { return new EntityNode(Connection, Uri.Append("BelnoRen.Accounting.FirmToEmployee")); }
		}

		/// <summary>The firm's clients; <paramref name="progress"/> gets the percentage fetched.</summary>
		public IEnumerable<ClientEntity> GetClients(bool cached, Action<int> progress = null)
		{
			return ClientsNode.GetAsyncEnumerator<ClientEntity>(cached, null, progress);
		}

		public IEnumerable<EmployeeEntity> GetEmployees(bool cached = true)
		{
			return EmployeesNode.GetEnumerator<EmployeeEntity>(cached);
		}

		/// <summary>
		/// Creates the client under the firm, or updates the client with the same identity (the
		/// request is an upsert).
		/// </summary>
		public ClientEntity UpsertClient(ClientInfo client)
		{
			var carrier = new EntityCarrier.Builder
			{
				MetaData = new EntityMetaData.Builder
				{
					Name = client.DisplayName,
					EntityDefinition = ClientEntity.EntityName
				}.Build()
			};
			client.Build().SetExtension(carrier);

			var request = new CreateEntityRequest.Builder
			{
				Upsert = true,
				Entity = carrier.Build()
			}.Build();

			return (ClientEntity)Connection.CreateEntity(Uri.Append("BelnoRen.Accounting.FirmClient").ToString(), request);
		}

		/// <summary>
		/// The signed-in user's "Integration Queue" folder: the folder of the user's employee
		/// association with this firm, where integrations drop their documents.
		/// </summary>
		public FolderNode IntegrationFolder
		{
			get
			{
				var query = new QueryEntityById.Builder { EntityDefinition = EmployeeEntity.EntityName };
				query.AddAliases(Connection.UserIdentity.ToIdentity());
				var options = new NodeOptions { Children = 1, IncludeVersionProperties = true, IncludeExtendedProperties = true };
				var employees = Connection.FetchItemBypassCache(EmployeesNode.Uri, options, HttpMethods.POST, query.Build());
				var employee = employees.ChildrenList.FirstOrDefault();
				if (employee == null)
					throw new InvalidOperationException("The signed-in user is not an employee of this firm.");

				return (FolderNode)Connection.GetFromPath(new AbsolutePath(employee.DavUri).Append("Integration Queue").ToString());
			}
		}
	}
}
