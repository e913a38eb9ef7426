/*
 * Serializable result of DeleteItemDetail: a success flag, false by default, and an error string,
 * null until set.
 */
using System;

using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class DeleteItemDetailReply
	{
		private bool _success;
		private string _error;

		public DeleteItemDetailReply()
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
