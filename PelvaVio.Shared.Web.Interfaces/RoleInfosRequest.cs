/*
 * Serializable request for GetRoleInfo carrying a single app-context id string, null when built
 * with the parameterless constructor.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class RoleInfosRequest
	{
		private string _appcontextid;

		public RoleInfosRequest()
		{
		}
		public RoleInfosRequest(string appcontextid)
		{
			_appcontextid = appcontextid;
		}
		public string AppContextId
		{
			get
			{ 
				return _appcontextid;
			}
			set
			{
				_appcontextid = value;
			}
		}
	}
}
