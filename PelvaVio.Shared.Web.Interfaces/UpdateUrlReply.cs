/*
 * Serializable reply from GetUpdateUrl holding an array of location strings, null until set.
 */
using System;

namespace PelvaVio.Shared.Web.Interfaces
{
	[Serializable]
	public sealed class UpdateUrlReply
	{
		private string[] _location;

		public UpdateUrlReply()
		{
		}
		public string[] Location
		{
			get
			{ 
				return _location;
			}
			set
			{
				_location = value;
			}
		}
	}
}
