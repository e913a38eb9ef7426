/*
 * Represents one server entity node, which takes its identity and display name from the entity
 * message. Version is fixed at 0, and Id is the node name. UpsertEngagement posts a
 * create-or-update request below this node, then refreshes it so later reads see the change.
 */
using System;
using System.Linq;
using PelvaVio.Client.DataModel.Objects;
using BelnoRen.Proto;
using BelnoRen.Core;
using BelnoRen.Rest;
using BelnoRen.Net.Http;
using BelnoRen.Exceptions;

namespace PelvaVio.Client.DataModel.Accounting
{
	public class EntityNode : RestObject
	{
		internal EntityNode(RestConnection conn, AbsolutePath uri)
			: base(conn, uri)
		{ }

		internal EntityNode(RestConnection conn, NodeResponse.Types.Message node)
			: base(conn, node)
		{ }

		internal override AbsolutePath Uri
		{ get { return new AbsolutePath(Node.Uri); } }

		internal override NodeType ObjectType
		{ get { return NodeType.EntityNode; } }


		public override string Id
		{ get { return Node.Name; } }

		public override int Version
		{ get { return 0; } }


		public override string Name
		{ get { return !Node.EntityExProperties.MetaData.HasName ? LastQualifiedName(Node.Name) : Node.EntityExProperties.MetaData.Name; } }

		public override RestObject GetParent()
		{
			// Paths of two or fewer segments have no parent object.
			if (Uri.Count <= 2)
				return null;

			return Connection.GetFromPath(Uri.Parent.ToString());
		}

		private static string LastQualifiedName(string name)
		{
			var tokens = name.Split('.');
			return tokens[tokens.Length - 1];
		}

		public virtual EntityNode UpsertEngagement(EngagementInfo engagement, string uri)
		{
			var c = new EntityCarrier.Builder
			{
				MetaData = new EntityMetaData.Builder
				{
					Name = engagement.Period,
					EntityDefinition = engagement.ApiName
				}.Build()
			};
			engagement.Build().SetExtension(c);

			var request = new CreateEntityRequest.Builder
			{
				Upsert = true,
				Entity = c.Build()
			}.Build();

			// Only the last segment of the given uri is kept and appended to this node's path.
			// Example: this Uri "/nodes/entity/X" with uri "a/b/Eng" gives "/nodes/entity/X/Eng".
			// Splitting gives a leading empty token, which rejoining turns back into the leading
			// slash.
			var posturi = uri.Split(new char[] { '/' }).Last();
			var concathUri = this.Uri.ToString().Split(new char[]{'/'}).ToList();
			concathUri.Add(posturi);
			var joinedUri = string.Join("/", concathUri.ToArray());

			var rest = Connection.CreateEntity(joinedUri, request);
			// Refresh and clearing the DAV cache entry keep later reads of this node from
			// returning its state before the upsert.
			Refresh();
			Connection.ClearCache(Node.DavUri);

			return new EntityNode(Connection, rest.Node);
		}
	}
}
