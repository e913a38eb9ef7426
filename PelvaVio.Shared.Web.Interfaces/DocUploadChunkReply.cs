/*
 * Serializable result for sending one chunk, holding just a Success flag and Error text. A default
 * instance reads as failed with no message.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DocUploadChunkReply {
    private bool _success;
    private string _error;
    public DocUploadChunkReply() {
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
  }
}
