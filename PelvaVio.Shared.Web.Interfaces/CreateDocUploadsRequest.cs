/*
 * Serializable batch of CreateDocUploadRequest items plus an AllowPartialSuccess flag. This type
 * only carries the flag; how a batch with failures is handled is decided wherever the request is
 * processed. The default constructor leaves Items null and the flag false.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateDocUploadsRequest {
    private CreateDocUploadRequest[] _items;
    private bool _allowpartialsuccess;
    public CreateDocUploadsRequest() {
    }
    public CreateDocUploadsRequest(CreateDocUploadRequest[] items, bool allowpartialsuccess) {
      _items = items;
      _allowpartialsuccess = allowpartialsuccess;
    }
    public CreateDocUploadRequest[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
    public bool AllowPartialSuccess {
      get {
        return _allowpartialsuccess;
      }
      set {
        _allowpartialsuccess = value;
      }
    }
  }
}
