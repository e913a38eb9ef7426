using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// One node of the folder tree the document browser shows, with its children. Inbox marks the
  /// nodes of the inbox tree; Children nests the same type, so the nodes must form a tree.
  /// </summary>
  [Serializable]
  public sealed class BrowserInfoReply {
    private string _id;
    private string _name;
    private bool _inbox;
    private BrowserInfoReply[] _children;
    public BrowserInfoReply() {
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
      }
    }
    public bool Inbox {
      get {
        return _inbox;
      }
      set {
        _inbox = value;
      }
    }
    public BrowserInfoReply[] Children {
      get {
        return _children;
      }
      set {
        _children = value;
      }
    }
  }
}
