using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// The contexts matching the request; an empty array when none does. Items is null until assigned.
  /// </summary>
  [Serializable]
  public sealed class AppContextsReply {
    private AppContextReply[] _items;
    public AppContextsReply() {
    }
    public AppContextReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
