using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Per-item outcome. Success defaults to false, so a reply never filled in reads as a failure;
  /// Info is set when the context was created.
  /// </summary>
  [Serializable]
  public sealed class CreateAppContextReply {
    private bool _success;
    private string _error;
    private CreateAppContextReplyInfo _info;
    public CreateAppContextReply() {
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
    public CreateAppContextReplyInfo Info {
      get {
        return _info;
      }
      set {
        _info = value;
      }
    }
  }
}
