using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Success defaults to false. On failure ErrorCode holds an ApplicationErrorCode value and Error
  /// the server's text.
  /// </summary>
  [Serializable]
  public sealed class SingupReply {
    private bool _success;
    private string _error;
    private int _errorcode;
    public SingupReply() {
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
  }
}
