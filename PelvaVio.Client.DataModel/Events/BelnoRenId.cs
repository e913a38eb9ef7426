/*
 * Parses object ids of the form "type:uid" into an object type and a bare uid.
 */
using System;

namespace PelvaVio.Client.DataModel.Events
{
	public class BelnoRenId
	{
		public const string Vault = "Vault";
		public const string Entity = "Entity";
		
		public string ObjectType;
		public string UID;
		
		public BelnoRenId(string objectType, string id)
		{
			this.ObjectType = objectType;
			this.UID = id;

			// With two parts, the type comes from the prefix, unless objectType is given and
			// differs, which throws; (null, "Vault:7") gives Vault and 7. A bare id requires
			// objectType, and three or more parts always throw.
			string[] idParts = id.Split(':');
			if (idParts.Length == 2)
			{
				if (String.IsNullOrEmpty (objectType))
					this.ObjectType = idParts[0];
				else if (objectType != idParts[0])
					throw new ArgumentException("Invalid id format");

				this.UID = idParts[1];
			}
			else if (idParts.Length != 1 || String.IsNullOrEmpty (objectType))
				throw new ArgumentException ("Invalid id format");
		}
		
		public BelnoRenId(string id)
		{
			var idParts = id.Split(':');
			if (idParts.Length != 2)
				throw new ArgumentException("Invalid id format");
			
			this.ObjectType = idParts[0];
			this.UID = idParts[1];
		}
	}
}
