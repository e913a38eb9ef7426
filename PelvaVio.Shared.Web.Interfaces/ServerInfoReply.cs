/*
 * Serializable reply from GetServerInfo with the server's major and minor version and the limits
 * and thresholds it reports. Each property is a plain get/set field, so unset values read as zero.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class ServerInfoReply
	{
		private int _majorversion;
		private int _minorversion;
		private int _maxitems;
		/// <summary>
		/// These size-style values are long, so they can exceed the int range of about 2.1 billion;
		/// this class attaches no unit or range check to them.
		/// </summary>
		private long _compressionthreshold;
		private long _chunkthreshold;
		private double _diskusagewarningthreshold;
		private long _maxfilesize;

		public ServerInfoReply()
		{
		}
		public int MajorVersion
		{
			get
			{ 
				return _majorversion;
			}
			set
			{
				_majorversion = value;
			}
		}
		public int MinorVersion
		{
			get
			{ 
				return _minorversion;
			}
			set
			{
				_minorversion = value;
			}
		}
		public int MaxItems
		{
			get
			{ 
				return _maxitems;
			}
			set
			{
				_maxitems = value;
			}
		}
		public long CompressionThreshold
		{
			get
			{ 
				return _compressionthreshold;
			}
			set
			{
				_compressionthreshold = value;
			}
		}
		public long ChunkThreshold
		{
			get
			{ 
				return _chunkthreshold;
			}
			set
			{
				_chunkthreshold = value;
			}
		}
		public double DiskUsageWarningThreshold
		{
			get
			{ 
				return _diskusagewarningthreshold;
			}
			set
			{
				_diskusagewarningthreshold = value;
			}
		}
		public long MaxFileSize
		{
			get
			{ 
				return _maxfilesize;
			}
			set
			{
				_maxfilesize = value;
			}
		}
	}
}
