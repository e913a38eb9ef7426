/*
 * A serializable data holder for one update: four version numbers, display texts, dates, sizes, a
 * compression flag, MD5 checksums for the whole payload and for each chunk, the chunk layout and a
 * location URI. Each property only reads or writes its private field; nothing checks the values or
 * keeps them consistent with each other.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	/// <summary>
	/// With [Serializable], the runtime serializer stores the private fields by name, so renaming a
	/// field changes the serialized form.
	/// </summary>
	[Serializable]
	public sealed class UpdateInfoReply
	{
		private int _majorversion;
		private int _minorversion;
		private int _buildnumber;
		private int _privatenumber;
		private string _name;
		private string _description;
		private string _releasenotes;
		private string _explanation;
		private DateTime _releasedate;
		private long _length;
		private long _originallength;
		private bool _compressed;
		private string _md5checksum;
		/// <summary>
		/// Chunks, ChunkSize and MD5CheckSumForChunks are set independently; a reader cannot assume
		/// the array has Chunks entries or that Chunks times ChunkSize matches Length.
		/// </summary>
		private int _chunks;
		private int _chunksize;
		private string[] _md5checksumforchunks;
		private DateTime _releasedateutc;
		private string _locationuri;

		/// <summary>
		/// Leaves every field at its default: zero, false, null for strings and arrays, and
		/// DateTime.MinValue for both dates.
		/// </summary>
		public UpdateInfoReply()
		{
		}

		public int MajorVersion
		{
			get { return _majorversion; }
			set { _majorversion = value; }
		}

		public int MinorVersion
		{
			get { return _minorversion; }
			set { _minorversion = value; }
		}

		public int BuildNumber
		{
			get { return _buildnumber; }
			set { _buildnumber = value; }
		}

		public int PrivateNumber
		{
			get { return _privatenumber; }
			set { _privatenumber = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string ReleaseNotes
		{
			get { return _releasenotes; }
			set { _releasenotes = value; }
		}

		public string Explanation
		{
			get { return _explanation; }
			set { _explanation = value; }
		}

		public DateTime ReleaseDate
		{
			get { return _releasedate; }
			set { _releasedate = value; }
		}

		public long Length
		{
			get { return _length; }
			set { _length = value; }
		}

		public long OriginalLength
		{
			get { return _originallength; }
			set { _originallength = value; }
		}

		public bool Compressed
		{
			get { return _compressed; }
			set { _compressed = value; }
		}

		public string MD5CheckSum
		{
			get { return _md5checksum; }
			set { _md5checksum = value; }
		}

		public int Chunks
		{
			get { return _chunks; }
			set { _chunks = value; }
		}

		public int ChunkSize
		{
			get { return _chunksize; }
			set { _chunksize = value; }
		}

		public string[] MD5CheckSumForChunks
		{
			get { return _md5checksumforchunks; }
			set { _md5checksumforchunks = value; }
		}

		public DateTime ReleaseDateUtc
		{
			get { return _releasedateutc; }
			set { _releasedateutc = value; }
		}

		public string LocationUri
		{
			get { return _locationuri; }
			set { _locationuri = value; }
		}
	}
}
