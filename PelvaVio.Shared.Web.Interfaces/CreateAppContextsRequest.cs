using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Batch of contexts to create; the reply holds one item per request item, in the same order.
  /// </summary>
  [Serializable]
  public sealed class CreateAppContextsRequest {
    private CreateAppContextRequest[] _items;
    public CreateAppContextsRequest() {
    }
    public CreateAppContextRequest[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
