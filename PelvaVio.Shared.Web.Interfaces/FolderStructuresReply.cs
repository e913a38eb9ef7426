/*
 * Serializable wrapper holding an array of FolderStructureReply nodes in Items. Each node may
 * carry its own Children.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class FolderStructuresReply {
    private FolderStructureReply[] _items;
    public FolderStructuresReply() {
    }
    public FolderStructureReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
