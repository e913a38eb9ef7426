/*
 * Serializable message for one piece of an upload, holding the chunk number, its bytes, the upload
 * Id and an MD5 checksum string.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DocUploadChunkRequest {
    private int _chunk;
    private byte[] _data;
    private string _id;
    private string _md5checksum;
    public DocUploadChunkRequest() {
    }
    /// <summary>
    /// Stores the data array reference as passed, so changing that array before serialization
    /// changes what is serialized. Nothing here checks the chunk number or the checksum.
    /// </summary>
    public DocUploadChunkRequest(int chunk, byte[] data, string id, string md5checksum) {
      _chunk = chunk;
      _data = data;
      _id = id;
      _md5checksum = md5checksum;
    }
    public int Chunk {
      get {
        return _chunk;
      }
      set {
        _chunk = value;
      }
    }
    public byte[] Data {
      get {
        return _data;
      }
      set {
        _data = value;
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
    public string MD5CheckSum {
      get {
        return _md5checksum;
      }
      set {
        _md5checksum = value;
      }
    }
  }
}
