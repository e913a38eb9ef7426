using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// The requested page and the number of matching documents in all pages.
  /// </summary>
  [Serializable]
  public sealed class PagedDocInfoReply {
    private uint _fullcount;
    private DocInfoReply[] _items;
    public PagedDocInfoReply() {
    }
    public uint FullCount {
      get {
        return _fullcount;
      }
      set {
        _fullcount = value;
      }
    }
    public DocInfoReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
