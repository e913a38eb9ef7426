/*
 * Serializable result of one delete, holding a Success flag, Error text and a
 * DeleteDocInfoReplyInfo carrying an Id. None of these are linked, so Info may be null even when
 * Success is true.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DeleteDocInfoReply {
    private bool _success;
    private string _error;
    private DeleteDocInfoReplyInfo _info;
    public DeleteDocInfoReply() {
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
    public DeleteDocInfoReplyInfo Info {
      get {
        return _info;
      }
      set {
        _info = value;
      }
    }
  }
}
