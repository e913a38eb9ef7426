/*
 * Serializable wrapper holding a DocUploadReply array in Items. Items is null until assigned and
 * is returned as the same reference.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DocUploadsReply {
    private DocUploadReply[] _items;
    public DocUploadsReply() {
    }
    public DocUploadReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
