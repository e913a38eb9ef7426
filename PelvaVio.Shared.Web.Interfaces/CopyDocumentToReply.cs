/*
 * Serializable result of a copy, holding a Success flag, an Error string and an IdList of ids.
 * Nothing ties the three together, and a default instance has Success false, Error null and IdList
 * null.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CopyDocumentToReply {
    private bool _success;
    private string _error;
    private string[] _idlist;
    public CopyDocumentToReply() {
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
    public string[] IdList {
      get {
        return _idlist;
      }
      set {
        _idlist = value;
      }
    }
  }
}
