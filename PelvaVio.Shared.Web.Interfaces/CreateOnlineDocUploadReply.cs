/*
 * Serializable result for an online upload, holding a Success flag, Error text and an Info object
 * with the new Id. A default instance has Success false and both Error and Info null.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateOnlineDocUploadReply {
    private bool _success;
    private string _error;
    private CreateOnlineDocUploadReplyInfo _info;
    public CreateOnlineDocUploadReply() {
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
    public CreateOnlineDocUploadReplyInfo Info {
      get {
        return _info;
      }
      set {
        _info = value;
      }
    }
  }
}
