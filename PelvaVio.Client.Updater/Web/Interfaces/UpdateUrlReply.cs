/*
 * A serializable reply carrying an array of location strings; Location stays null until it is set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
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
			get { return _location; }
			set { _location = value; }
		}
	}
}
