/*
 * Serializable batch whose Items are DocInfoReply values, the same type that UpdateDocInfo2Reply
 * returns in Info. It also carries an AllowPartialSuccess flag, which this type only stores.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class UpdateDocInfo2sRequest {
    private DocInfoReply[] _items;
    private bool _allowpartialsuccess;
    public UpdateDocInfo2sRequest() {
    }
    public UpdateDocInfo2sRequest(DocInfoReply[] items, bool allowpartialsuccess) {
      _items = items;
      _allowpartialsuccess = allowpartialsuccess;
    }
    public DocInfoReply[] Items {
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
