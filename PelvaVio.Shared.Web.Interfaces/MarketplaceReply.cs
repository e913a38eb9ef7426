/*
 * One marketplace entry inside MarketplacesReply.Items: ids, last update time, URL, availability
 * flag and tooltip. All properties are plain get/set wrappers, so Available stays false and
 * LastUpdate stays DateTime.MinValue until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class MarketplaceReply
	{
		private string _id;
		private string _applicationid;
		private DateTime _lastupdate;
		private string _url;
		private bool _available;
		private string _tooltip;

		public MarketplaceReply()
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
		public string ApplicationId
		{
			get
			{ 
				return _applicationid;
			}
			set
			{
				_applicationid = value;
			}
		}
		public DateTime LastUpdate
		{
			get
			{ 
				return _lastupdate;
			}
			set
			{
				_lastupdate = value;
			}
		}
		public string Url
		{
			get
			{ 
				return _url;
			}
			set
			{
				_url = value;
			}
		}
		public bool Available
		{
			get
			{ 
				return _available;
			}
			set
			{
				_available = value;
			}
		}
		public string Tooltip
		{
			get
			{ 
				return _tooltip;
			}
			set
			{
				_tooltip = value;
			}
		}
	}
}
