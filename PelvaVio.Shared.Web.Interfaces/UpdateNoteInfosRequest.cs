/*
 * Serializable input to UpdateNoteInfos: the NoteInfoReply records to write and an
 * AllowPartialSuccess flag, false unless set. The array reference is stored as passed, so later
 * changes to it by the caller show through.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class UpdateNoteInfosRequest
	{
		private NoteInfoReply[] _items;
		private bool _allowpartialsuccess;

		public UpdateNoteInfosRequest()
		{
		}
		public UpdateNoteInfosRequest(NoteInfoReply[] items, bool allowpartialsuccess)
		{
			_items = items;
			_allowpartialsuccess = allowpartialsuccess;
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
		public bool AllowPartialSuccess
		{
			get
			{ 
				return _allowpartialsuccess;
			}
			set
			{
				_allowpartialsuccess = value;
			}
		}
	}
}
