/*
 * Serializable result of ChangeItemDetail: a success flag and an error string, each a plain
 * get/set over its own field with no checks.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class ChangeItemDetailReply
	{
		private bool _success;
		private string _error;

		public ChangeItemDetailReply()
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
	}
}
