/*
 * Builds the client-side objects for the accounting entity tree and looks up firms in it.
 * TryGetEntity is the entity factory used when a server message is turned into an object: the root
 * path gives an AccountingRoot, and other messages are matched by their entity definition string.
 * The root lazily holds a firms container, which its lookups enumerate or query, and which Refresh
 * discards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.DataModel.Objects;
using BelnoRen.Proto;
using BelnoRen.Core;
using BelnoRen.Rest;
using BelnoRen.Net.Http;

namespace PelvaVio.Client.DataModel.Accounting
{
	public class AccountingRoot : EntityNode
	{
		public static readonly AbsolutePath RootPath = new AbsolutePath("/nodes/entity");

		private EntityNode _firms;

		/// <summary>
		/// Keyed by the message's entity definition string; any definition not listed falls back to
		/// a plain EntityNode in TryGetEntity.
		/// </summary>
		private static readonly Dictionary<string, Converter<CreateParams, EntityNode>> Converters =
			new Dictionary<string, Converter<CreateParams, EntityNode>>
			{
				{"BelnoRen.Accounting.Firm",              c => new FirmEntity(c.Connection, c.Message)},
				{"BelnoRen.Accounting.Client",            c => new ClientEntity(c.Connection, c.Message)},
				{"BelnoRen.Core.UserAssociation",         c => new EmployeeEntity(c.Connection, c.Message)},
				{"BelnoRen.Accounting.TaxEngagement",     c => new TaxEngagement(c.Connection, c.Message)},
				{"BelnoRen.Core.GeneralAnnualEngagement", c => new AnnualEngagement(c.Connection, c.Message)},
			};

		/// <summary>
		/// Returns true in every branch, so callers always receive an object.
		/// </summary>
		public static bool TryGetEntity(RestConnection conn, NodeResponse.Types.Message child, out RestObject obj)
		{
			if (RootPath.Equals(new AbsolutePath(child.Uri)))
				obj = new AccountingRoot(conn);
			else
			{
				Converter<CreateParams, EntityNode> c;
				if (Converters.TryGetValue(child.EntityExProperties.MetaData.EntityDefinition, out c))
					obj = c(new CreateParams { Connection = conn, Message = child });
				else
					obj = new EntityNode(conn, child);
			}
			return true;
		}

		/// <summary>
		/// The root is built from a partial message holding only its Uri, so constructing it needs
		/// no server round trip.
		/// </summary>
		internal AccountingRoot(RestConnection conn) :
			base(conn, new NodeResponse.Types.Message.Builder { Uri = RootPath.ToString() }.BuildPartial())
		{ }

		public override void Refresh()
		{
			base.Refresh();
			// The firms container is dropped after the base refresh, so the next Firms access
			// rebuilds it and fetches it again.
			_firms = null;
		}

		protected EntityNode Firms
		{
			get
			{ return _firms ?? (_firms = new EntityNode(Connection, RootPath.Append("BelnoRen.Accounting.Firm"))); }
		}

		public FirmEntity GetFirm(string accountId)
		{
			// Exactly one match is required: none or several throw.
			var firms = GetFirms().Where(firm => accountId == firm.Account.Id).ToArray();
			if (firms.Length == 1) return firms[0];
			if (firms.Length == 0) throw new InvalidOperationException("No firm defined for this account.");
			if (firms.Length > 1) throw new InvalidOperationException("Multiple firms defined for this account.");
			return null;
		}

		public IEnumerable<FirmEntity> GetFirms(bool cached = true)
		{ return Firms.GetEnumerator<FirmEntity>(cached); }

		public IEnumerable<FirmEntity> QueryFirmAssociation(FirmInfo firm)
		{
			var options = new NodeOptions
			{
				Children = 1,
				IncludeVersionProperties = true,
				IncludeExtendedProperties = true
			};
			var query = new QueryEntityById.Builder {
				EntityDefinition = "BelnoRen.Accounting.Firm",
			};
			query.AddRangeAliases(firm.Aliases.Select(id => id.ToIdentity()));
			// The query is POSTed to the firms container, with the cache bypassed.
			var results = Connection.FetchItemBypassCache(Firms.Uri, options, HttpMethods.POST, query.Build());
			// Deferred Select: each enumeration builds new FirmEntity objects from the returned
			// child paths.
			return results.ChildrenList.Select(msg => new FirmEntity(Connection, new AbsolutePath(msg.Uri)));
		}
	}
}
