/*
 * Serializable note record returned in NoteInfosReply.Items, sent back as input in
 * UpdateNoteInfosRequest.Items and returned again in UpdateNoteInfoReply.Info. It holds the note
 * text, an urgency flag, modification stamps, name, description and a record type and id pair, all
 * as plain get/set fields with no validation.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class NoteInfoReply
	{
		private string _applicationid;
		private string _parentid;
		private string _content;
		private bool _urgent;
		/// <summary>
		/// LastModified and LastModifiedUtc are independent fields; the class does not convert
		/// between them, so each holds only what was assigned to it.
		/// </summary>
		private DateTime _lastmodified;
		private string _lastmodifiedby;
		private string _name;
		private string _description;
		private DateTime _lastmodifiedutc;
		/// <summary>
		/// RecordType and RecordId are two free strings; nothing here checks that they are set
		/// together.
		/// </summary>
		private string _recordtype;
		private string _recordid;

		public NoteInfoReply()
		{
		}
		public string ApplicationId
		{
			get
			{ 
				return _applicationid;
			}
			set
			{
				_applicationid = value;
			}
		}
		public string ParentId
		{
			get
			{ 
				return _parentid;
			}
			set
			{
				_parentid = value;
			}
		}
		public string Content
		{
			get
			{ 
				return _content;
			}
			set
			{
				_content = value;
			}
		}
		public bool Urgent
		{
			get
			{ 
				return _urgent;
			}
			set
			{
				_urgent = value;
			}
		}
		public DateTime LastModified
		{
			get
			{ 
				return _lastmodified;
			}
			set
			{
				_lastmodified = value;
			}
		}
		public string LastModifiedBy
		{
			get
			{ 
				return _lastmodifiedby;
			}
			set
			{
				_lastmodifiedby = value;
			}
		}
		public string Name
		{
			get
			{ 
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		public string Description
		{
			get
			{ 
				return _description;
			}
			set
			{
				_description = value;
			}
		}
		public DateTime LastModifiedUtc
		{
			get
			{ 
				return _lastmodifiedutc;
			}
			set
			{
				_lastmodifiedutc = value;
			}
		}
		public string RecordType
		{
			get
			{ 
				return _recordtype;
			}
			set
			{
				_recordtype = value;
			}
		}
		public string RecordId
		{
			get
			{ 
				return _recordid;
			}
			set
			{
				_recordid = value;
			}
		}
	}
}
