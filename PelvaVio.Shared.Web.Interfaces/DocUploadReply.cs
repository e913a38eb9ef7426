/*
 * Serializable snapshot of an upload's state. It holds the descriptive fields also found in
 * CreateDocUploadRequest, plus an Id, a file extension, and a record of which parts have arrived
 * in PartsReceived and PartsReceivedCount. Unlike CreateDocUploadRequest, it has no
 * DocumentProperties. All members are plain fields with setters and no checks, so each value is
 * exactly what the code filling it wrote.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DocUploadReply {
    private string _name;
    private string _localpath;
    private string _description;
    private string _computerid;
    private DataCommonTypes.MetaData _metadata;
    private long _length;
    private long _originallength;
    private bool _compressed;
    private string _id;
    private string _parentid;
    /// <summary>
    /// ChunkSize and Chunks are stored as set, and nothing here recomputes Chunks from Length. For
    /// example, with Length 10 and ChunkSize 4, Chunks holds whatever the filler chose, whether 3
    /// or another number.
    /// </summary>
    private int _chunksize;
    private int _chunks;
    /// <summary>
    /// PartsReceived and PartsReceivedCount are independent fields. The count is not derived from
    /// the byte array, and nothing here keeps the two in step, so a reader should not assume either
    /// one sizes the other.
    /// </summary>
    private byte[] _partsreceived;
    private int _partsreceivedcount;
    private string _fileextension;
    private string _mimetype;
    private string _md5checksum;
    private bool _keepforever;
    public DocUploadReply() {
    }
    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
      }
    }
    public string LocalPath {
      get {
        return _localpath;
      }
      set {
        _localpath = value;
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
    public string ComputerID {
      get {
        return _computerid;
      }
      set {
        _computerid = value;
      }
    }
    public DataCommonTypes.MetaData MetaData {
      get {
        return _metadata;
      }
      set {
        _metadata = value;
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
    public int ChunkSize {
      get {
        return _chunksize;
      }
      set {
        _chunksize = value;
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
    public byte[] PartsReceived {
      get {
        return _partsreceived;
      }
      set {
        _partsreceived = value;
      }
    }
    public int PartsReceivedCount {
      get {
        return _partsreceivedcount;
      }
      set {
        _partsreceivedcount = value;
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
    public string MD5CheckSum {
      get {
        return _md5checksum;
      }
      set {
        _md5checksum = value;
      }
    }
    public bool KeepForever {
      get {
        return _keepforever;
      }
      set {
        _keepforever = value;
      }
    }
  }
}
