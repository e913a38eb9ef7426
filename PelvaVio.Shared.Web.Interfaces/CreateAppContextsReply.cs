using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Holds one CreateAppContextReply per request item. Items stays null until assigned.
  /// </summary>
  [Serializable]
  public sealed class CreateAppContextsReply {
    private CreateAppContextReply[] _items;
    public CreateAppContextsReply() {
    }
    public CreateAppContextReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
