/*
 * Serializable record for one client message, returned in ClientMessagesReply.Items by
 * GetClientMessages. Every property is a plain get/set over a private field, so unset strings stay
 * null and unset dates stay DateTime.MinValue.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class ClientMessageReply
	{
		private string _id;
		/// <summary>
		/// Created and CreatedUtc are separate fields set independently; this class never derives
		/// one from the other.
		/// </summary>
		private DateTime _created;
		private string _title;
		private string _message;
		private DateTime _createdutc;
		private bool _accountoruserspecific;

		public ClientMessageReply()
		{
		}
		public string Id
		{
			get
			{ 
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		public DateTime Created
		{
			get
			{ 
				return _created;
			}
			set
			{
				_created = value;
			}
		}
		public string Title
		{
			get
			{ 
				return _title;
			}
			set
			{
				_title = value;
			}
		}
		public string Message
		{
			get
			{ 
				return _message;
			}
			set
			{
				_message = value;
			}
		}
		public DateTime CreatedUtc
		{
			get
			{ 
				return _createdutc;
			}
			set
			{
				_createdutc = value;
			}
		}
		public bool AccountOrUserSpecific
		{
			get
			{ 
				return _accountoruserspecific;
			}
			set
			{
				_accountoruserspecific = value;
			}
		}
	}
}
