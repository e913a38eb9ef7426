/*
 * Serializable batch wrapper with one CreateOnlineDocUploadReply per item in Items. The array
 * reference is stored and returned as is.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateOnlineDocUploadsReply {
    private CreateOnlineDocUploadReply[] _items;
    public CreateOnlineDocUploadsReply() {
    }
    public CreateOnlineDocUploadReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
