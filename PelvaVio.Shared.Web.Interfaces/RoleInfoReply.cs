/*
 * Serializable role record for one app context, returned in RoleInfosReply.Items from GetRoleInfo,
 * with administrator and user flags and a FolderSecurity array.
 */
using System;

using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class RoleInfoReply
	{
		private AppContextReply _appcontext;
		/// <summary>
		/// Administrator and User are independent booleans, both false by default; nothing here
		/// prevents both or neither being set.
		/// </summary>
		private bool _administrator;
		private bool _user;
		private FolderSecurity[] _foldersecurity;

		public RoleInfoReply()
		{
		}
		public AppContextReply AppContext
		{
			get
			{ 
				return _appcontext;
			}
			set
			{
				_appcontext = value;
			}
		}
		public bool Administrator
		{
			get
			{ 
				return _administrator;
			}
			set
			{
				_administrator = value;
			}
		}
		public bool User
		{
			get
			{ 
				return _user;
			}
			set
			{
				_user = value;
			}
		}
		public FolderSecurity[] FolderSecurity
		{
			get
			{ 
				return _foldersecurity;
			}
			set
			{
				_foldersecurity = value;
			}
		}
	}
}
