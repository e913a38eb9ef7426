/*
 * Serializable batch wrapper holding a DeleteDocInfoReply array in Items, null until assigned.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DeleteDocInfosReply {
    private DeleteDocInfoReply[] _items;
    public DeleteDocInfosReply() {
    }
    public DeleteDocInfoReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
