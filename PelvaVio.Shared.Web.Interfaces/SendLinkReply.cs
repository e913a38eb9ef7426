/*
 * Serializable result holding Error text and a Success flag. A default instance reads as failed
 * with a null Error.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class SendLinkReply {
    private string _error;
    private bool _success;
    public SendLinkReply() {
    }
    public string Error {
      get {
        return _error;
      }
      set {
        _error = value;
      }
    }
    public bool Success {
      get {
        return _success;
      }
      set {
        _success = value;
      }
    }
  }
}
