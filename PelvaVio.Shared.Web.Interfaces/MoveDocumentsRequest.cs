/*
 * Serializable batch of MoveDocumentRequest items with an AllowPartialSuccess flag, filled by the
 * two-argument constructor or the setters. The array reference is kept as passed, and nothing here
 * acts on the flag.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class MoveDocumentsRequest {
    private MoveDocumentRequest[] _items;
    private bool _allowpartialsuccess;
    public MoveDocumentsRequest() {
    }
    public MoveDocumentsRequest(MoveDocumentRequest[] items, bool allowpartialsuccess) {
      _items = items;
      _allowpartialsuccess = allowpartialsuccess;
    }
    public MoveDocumentRequest[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
    public bool AllowPartialSuccess {
      get {
        return _allowpartialsuccess;
      }
      set {
        _allowpartialsuccess = value;
      }
    }
  }
}
