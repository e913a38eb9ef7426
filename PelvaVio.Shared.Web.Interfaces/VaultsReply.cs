/*
 * Holds an array of VaultReply entries; Items stays null unless set, not empty.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class VaultsReply
	{
		private VaultReply[] _items;

		public VaultsReply()
		{
		}
		public VaultReply[] Items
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
