/*
 * Serializable result for creating an upload, holding a Success flag, Error text and an Info
 * object with further details.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateDocUploadReply {
    private bool _success;
    private string _error;
    private CreateDocUploadReplyInfo _info;
    public CreateDocUploadReply() {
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
    public CreateDocUploadReplyInfo Info {
      get {
        return _info;
      }
      set {
        _info = value;
      }
    }
    /// <summary>
    /// Builds a failed reply from an exception. It copies only the exception's Message, sets
    /// Success to false and leaves Info null. A null error throws NullReferenceException when
    /// Message is read.
    /// </summary>
    public CreateDocUploadReply(Exception error) {
      Error = error.Message;
      Success = false;
    }
  }
}
