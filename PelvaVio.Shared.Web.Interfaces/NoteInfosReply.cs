/*
 * Serializable reply from GetNoteInfos wrapping a NoteInfoReply array, null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class NoteInfosReply
	{
		private NoteInfoReply[] _items;

		public NoteInfosReply()
		{
		}
		public NoteInfoReply[] Items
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
