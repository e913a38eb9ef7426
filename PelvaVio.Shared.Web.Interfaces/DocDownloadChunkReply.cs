using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Success starts false, so a reply never filled in reads as a failed chunk. MD5CheckSum is the
  /// server's checksum of Data, which the caller compares with its own.
  /// </summary>
  [Serializable]
  public sealed class DocDownloadChunkReply {
    private bool _success;
    private string _error;
    private byte[] _data;
    private string _md5checksum;
    public DocDownloadChunkReply() {
    }
    public bool Success {
      get {
        return _success;
      }
      set {
        _success = value;
      }
    }
    public string Error {
      get {
        return _error;
      }
      set {
        _error = value;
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
