/*
 * Serializable result of one update, holding Success, Error text, an integer ErrorCode and an Info
 * value of type DocInfoReply. ErrorCode is a raw int with no meaning defined here, and it defaults
 * to 0.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class UpdateDocInfo2Reply {
    private bool _success;
    private string _error;
    private int _errorcode;
    private DocInfoReply _info;
    public UpdateDocInfo2Reply() {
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
    public int ErrorCode {
      get {
        return _errorcode;
      }
      set {
        _errorcode = value;
      }
    }
    public DocInfoReply Info {
      get {
        return _info;
      }
      set {
        _info = value;
      }
    }
  }
}
