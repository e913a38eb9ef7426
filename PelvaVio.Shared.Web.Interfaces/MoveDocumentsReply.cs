/*
 * Serializable wrapper holding one MoveDocumentReply per item in Items, null until assigned.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class MoveDocumentsReply {
    private MoveDocumentReply[] _items;
    public MoveDocumentsReply() {
    }
    public MoveDocumentReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
