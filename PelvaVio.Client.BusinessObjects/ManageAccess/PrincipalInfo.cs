/*
 * Holds a read-only principal record whose kind is a type string. The Is properties compare that
 * string with string.Equals, which is ordinal and case-sensitive, so "user" matches none of them
 * and a null type makes them throw.
 */
namespace PelvaVio.Client.BusinessObjects.ManageAccess
{
	public class PrincipalInfo
	{
		private string displayName;
		private string userId;
		private string type;

		public PrincipalInfo(string displayName, string userId, string type)
		{
			this.displayName = displayName;
			this.userId = userId;
			this.type = type;
		}
		
		public bool IsUser
		{
			get { return type.Equals("User"); }
		}
		
		public bool IsClient
		{
			get { return type.Equals("Client"); }
		}
		
		public bool IsGuest
		{
			get { return type.Equals("Guest"); }
		}
		
		public bool IsEmployee
		{
			get { return type.Equals("Employee"); }
		}
		
		public string DisplayName
		{
			get { return displayName;  }
		}
		
		public string UserId
		{
			get { return userId;  }
		}
		
		public string Type
		{
			get { return type;  }
		}
	}
}
