/*
 * Serializable batch wrapper holding one CreateDocUploadReply per entry in an Items array. Items
 * is null until set.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateDocUploadsReply {
    private CreateDocUploadReply[] _items;
    public CreateDocUploadsReply() {
    }
    public CreateDocUploadReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
