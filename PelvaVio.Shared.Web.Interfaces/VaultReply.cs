/*
 * Serializable vault record with an id, owner id, internal and display names and a root folder,
 * all plain strings that stay null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class VaultReply
	{
		private string _id;
		private string _ownerid;
		private string _name;
		private string _displayname;
		/// <summary>
		/// RootFolder is a plain string with no folder object attached to it.
		/// </summary>
		private string _rootfolder;

		public VaultReply()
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
		public string OwnerId
		{
			get
			{ 
				return _ownerid;
			}
			set
			{
				_ownerid = value;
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
		public string DisplayName
		{
			get
			{ 
				return _displayname;
			}
			set
			{
				_displayname = value;
			}
		}
		public string RootFolder
		{
			get
			{ 
				return _rootfolder;
			}
			set
			{
				_rootfolder = value;
			}
		}
	}
}
