/*
 * Serializable result of one move, holding Success and Error at this level plus an Info object
 * with its own Success and Error. The two levels are not kept in step here.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class MoveDocumentReply {
    private bool _success;
    private string _error;
    private MoveDocumentReplyInfo _info;
    public MoveDocumentReply() {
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
    public MoveDocumentReplyInfo Info {
      get {
        return _info;
      }
      set {
        _info = value;
      }
    }
  }
}
