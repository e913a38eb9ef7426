using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// One chunk of a document to download, identified by index and Id.
  /// </summary>
  [Serializable]
  public sealed class DocDownloadChunkRequest {
    private int _chunk;
    private string _id;
    public DocDownloadChunkRequest() {
    }
    public int Chunk {
      get {
        return _chunk;
      }
      set {
        _chunk = value;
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
  }
}
