/*
 * Defines two serializable reply types that carry software update information. UpdateInfoReply
 * holds version numbers, descriptive text, release dates, sizes, a compression flag, checksums and
 * a chunk layout. UpdateUrlReply holds a list of location strings. Both are plain field-backed
 * property bags with public parameterless constructors, and no member validates values or ties
 * them together, so keeping Chunks, ChunkSize, Length and the per-chunk checksums consistent falls
 * to whoever fills them.
 */
using System;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.Web.Interfaces
{
    /// <summary>
    /// With [Serializable], runtime serialization captures the private fields directly, so renaming
    /// a field can break data that was serialized under the earlier name.
    /// </summary>
    [Serializable]
    public sealed class UpdateInfoReply
    {
        private int _majorversion = 0;
        private int _minorversion = 0;
        private int _buildnumber = 0;
        private int _privatenumber = 0;
        private string _name = null;
        private string _description = null;
        private string _releasenotes = null;
        private string _explanation = null;
        /// <summary>
        /// DateTime cannot be null, so an unset date reads back as DateTime.MinValue. Callers must
        /// compare against that value instead of checking for null.
        /// </summary>
        private DateTime _releasedate = DateTime.MinValue;
        private long _length = 0;
        /// <summary>
        /// Length and OriginalLength are stored independently of Compressed, and no code derives
        /// one from the other.
        /// </summary>
        private long _originallength = 0;
        private bool _compressed = false;
        private string _md5checksum = null;
        private int _chunks = 0;
        private int _chunksize = 0;
        /// <summary>
        /// The getter returns the stored array itself, not a copy, so changing its elements through
        /// a reference changes this reply's contents.
        /// </summary>
        private string[] _md5checksumforchunks = null;
        /// <summary>
        /// ReleaseDateUtc has its own field with no conversion to or from ReleaseDate, so the two
        /// can disagree if set separately.
        /// </summary>
        private DateTime _releasedateutc = DateTime.MinValue;
        private string _locationuri = null;

        /// <summary>
        /// Every field is left at its initializer: zero for the numbers, null for strings and
        /// arrays, false for Compressed and DateTime.MinValue for both dates.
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
    #region UpdateUrlReply

    [Serializable]
    public sealed class UpdateUrlReply
    {
        /// <summary>
        /// A new reply has Location set to null rather than to an empty array, so callers must
        /// check for null before iterating it.
        /// </summary>
        private string[] _location = null;

        public UpdateUrlReply()
        {
        }

        public string[] Location
        {
            get { return _location; }
            set { _location = value; }
        }
    } 
    #endregion    
}
