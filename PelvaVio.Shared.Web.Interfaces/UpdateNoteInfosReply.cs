/*
 * Serializable reply from UpdateNoteInfos wrapping an UpdateNoteInfoReply array, null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class UpdateNoteInfosReply
	{
		private UpdateNoteInfoReply[] _items;

		public UpdateNoteInfosReply()
		{
		}
		public UpdateNoteInfoReply[] Items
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
