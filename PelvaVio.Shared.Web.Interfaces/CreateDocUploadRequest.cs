/*
 * Serializable description of one document to upload. It says where the document goes (ParentId)
 * and what it is (name, local path, description, metadata, MIME type and a properties byte array).
 * It also says how its bytes will be sent: length, original length, compression, chunk size and
 * count, and an MD5 checksum. Every property is a plain field with no validation, so the sizes and
 * counts are kept exactly as the caller sets them.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateDocUploadRequest {
    private string _parentid;
    private string _name;
    private string _localpath;
    private string _description;
    private string _computerid;
    private DataCommonTypes.MetaData _metadata;
    /// <summary>
    /// Length and OriginalLength are kept as separate fields next to Compressed. Nothing here
    /// derives one from the other or checks them against the Compressed flag.
    /// </summary>
    private long _length;
    private long _originallength;
    private bool _compressed;
    /// <summary>
    /// ChunkSize and Chunks are independent fields, and nothing checks them against Length. For
    /// example, Length 10 with ChunkSize 4 and Chunks 1 is stored unchanged rather than corrected
    /// to 3.
    /// </summary>
    private int _chunksize;
    private int _chunks;
    private string _mimetype;
    private string _md5checksum;
    private bool _keepforever;
    /// <summary>
    /// The properties blob is kept as the same byte array reference that was assigned, not as a
    /// copy.
    /// </summary>
    private byte[] _documentproperties;
    public CreateDocUploadRequest() {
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
    public byte[] DocumentProperties {
      get {
        return _documentproperties;
      }
      set {
        _documentproperties = value;
      }
    }
  }
}
