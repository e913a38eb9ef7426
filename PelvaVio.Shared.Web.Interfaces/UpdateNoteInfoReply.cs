/*
 * Serializable per-note result of UpdateNoteInfos: a success flag, an error string and a
 * NoteInfoReply in Info, all null or false until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class UpdateNoteInfoReply
	{
		private bool _success;
		private string _error;
		private NoteInfoReply _info;

		public UpdateNoteInfoReply()
		{
		}
		public bool Success
		{
			get
			{ 
				return _success;
			}
			set
			{
				_success = value;
			}
		}
		public string Error
		{
			get
			{ 
				return _error;
			}
			set
			{
				_error = value;
			}
		}
		public NoteInfoReply Info
		{
			get
			{ 
				return _info;
			}
			set
			{
				_info = value;
			}
		}
	}
}
