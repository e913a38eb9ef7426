/*
 * Serializable wrapper holding a FolderReply array in Items, null until assigned.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class FoldersReply {
    private FolderReply[] _items;
    public FoldersReply() {
    }
    public FolderReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
