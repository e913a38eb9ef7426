/*
 * Serializable batch of DeleteDocInfoRequest items with an AllowPartialSuccess flag, filled either
 * by the two-argument constructor or by the setters. The flag is only carried here; nothing in
 * this type acts on it.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DeleteDocInfosRequest {
    private DeleteDocInfoRequest[] _items;
    private bool _allowpartialsuccess;
    public DeleteDocInfosRequest() {
    }
    public DeleteDocInfosRequest(DeleteDocInfoRequest[] items, bool allowpartialsuccess) {
      _items = items;
      _allowpartialsuccess = allowpartialsuccess;
    }
    public DeleteDocInfoRequest[] Items {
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
