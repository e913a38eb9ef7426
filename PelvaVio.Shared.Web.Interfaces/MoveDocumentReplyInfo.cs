/*
 * Serializable detail inside MoveDocumentReply, holding a second Success flag and Error string
 * that are independent of the outer reply's own pair.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class MoveDocumentReplyInfo {
    private bool _success;
    private string _error;
    public MoveDocumentReplyInfo() {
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
