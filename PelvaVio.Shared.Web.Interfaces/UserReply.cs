/*
 * Serializable reply from GetMyInfo with a user's id, email and name, each a plain string that
 * stays null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class UserReply
	{
		private string _id;
		private string _email;
		private string _name;

		public UserReply()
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
		public string Email
		{
			get
			{ 
				return _email;
			}
			set
			{
				_email = value;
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
	}
}
