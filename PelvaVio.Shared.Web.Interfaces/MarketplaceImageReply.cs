/*
 * Serializable reply from GetMarketplaceImage carrying four raw image byte arrays, for the normal,
 * down, hot and disabled states. Setters store the array reference as given, with no copy or
 * validation.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class MarketplaceImageReply
	{
		private byte[] _image;
		private byte[] _downimage;
		private byte[] _hotimage;
		private byte[] _disableimage;

		public MarketplaceImageReply()
		{
		}
		public byte[] Image
		{
			get
			{ 
				return _image;
			}
			set
			{
				_image = value;
			}
		}
		public byte[] DownImage
		{
			get
			{ 
				return _downimage;
			}
			set
			{
				_downimage = value;
			}
		}
		public byte[] HotImage
		{
			get
			{ 
				return _hotimage;
			}
			set
			{
				_hotimage = value;
			}
		}
		public byte[] DisableImage
		{
			get
			{ 
				return _disableimage;
			}
			set
			{
				_disableimage = value;
			}
		}
	}
}
