/*
 * Serializable result holding a Success flag, Error text and a LinkToDoc string. The link is a
 * plain string with no format check, and the three fields are set independently.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class GetDocumentLinkReply {
    private bool _success;
    private string _error;
    private string _linktodoc;
    public GetDocumentLinkReply() {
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
    public string LinkToDoc {
      get {
        return _linktodoc;
      }
      set {
        _linktodoc = value;
      }
    }
  }
}
