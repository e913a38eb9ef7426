/*
 * Serializable reply from GetRoleInfo wrapping a RoleInfoReply array, null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class RoleInfosReply
	{
		private RoleInfoReply[] _items;

		public RoleInfosReply()
		{
		}
		public RoleInfoReply[] Items
		{
			get
			{ 
				return _items;
			}
			set
			{
				_items = value;
			}
		}
	}
}
