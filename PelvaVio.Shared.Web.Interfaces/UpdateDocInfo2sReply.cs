/*
 * Serializable wrapper holding one UpdateDocInfo2Reply per item in Items, null until assigned.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class UpdateDocInfo2sReply {
    private UpdateDocInfo2Reply[] _items;
    public UpdateDocInfo2sReply() {
    }
    public UpdateDocInfo2Reply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
