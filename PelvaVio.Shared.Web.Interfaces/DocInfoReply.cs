/*
 * A serializable holder of a document's stored details, each property a bare get and set over a
 * private field; the class computes and checks nothing, so any relation between the size, chunk
 * and checksum fields holds only as far as whoever fills it in keeps it.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// One document's information, as listed and updated in batches. Every property is a plain
  /// store; CreatedOn is the server's time of the upload.
  /// </summary>
  [Serializable]
  public sealed class DocInfoReply {
    private string _id;
    private string _parentid;
    private string _name;
    private string _description;
    private string _fileextension;
    private string _mimetype;
    /// <summary>
    /// Length and OriginalLength are stored independently; no code here derives one from the other
    /// or from Compressed.
    /// </summary>
    private long _length;
    private long _originallength;
    private bool _compressed;
    /// <summary>
    /// Chunks and ChunkSize are plain ints that default to 0, and nothing here checks that they
    /// cover Length; for example 3 chunks of 1000 would hold at most 3000 bytes.
    /// </summary>
    private int _chunks;
    private int _chunksize;
    private string _md5checksum;
    /// <summary>
    /// Defaults to DateTime.MinValue rather than null, so an unset time cannot be told from a set
    /// one by its type alone.
    /// </summary>
    private DateTime _createdon;
    public DocInfoReply() {
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    public string ParentId {
      get {
        return _parentid;
      }
      set {
        _parentid = value;
      }
    }
    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
      }
    }
    public string Description {
      get {
        return _description;
      }
      set {
        _description = value;
      }
    }
    public string FileExtension {
      get {
        return _fileextension;
      }
      set {
        _fileextension = value;
      }
    }
    public string MimeType {
      get {
        return _mimetype;
      }
      set {
        _mimetype = value;
      }
    }
    public long Length {
      get {
        return _length;
      }
      set {
        _length = value;
      }
    }
    public long OriginalLength {
      get {
        return _originallength;
      }
      set {
        _originallength = value;
      }
    }
    public bool Compressed {
      get {
        return _compressed;
      }
      set {
        _compressed = value;
      }
    }
    public int Chunks {
      get {
        return _chunks;
      }
      set {
        _chunks = value;
      }
    }
    public int ChunkSize {
      get {
        return _chunksize;
      }
      set {
        _chunksize = value;
      }
    }
    public string MD5CheckSum {
      get {
        return _md5checksum;
      }
      set {
        _md5checksum = value;
      }
    }
    public DateTime CreatedOn {
      get {
        return _createdon;
      }
      set {
        _createdon = value;
      }
    }
  }
}
