/*
 * Serializable batch of CreateOnlineDocUploadRequest items with an AllowPartialSuccess flag. The
 * two-argument constructor stores both values as given, so an empty or null Items array is
 * accepted. The default constructor leaves Items null and the flag false.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateOnlineDocUploadsRequest {
    private CreateOnlineDocUploadRequest[] _items;
    private bool _allowpartialsuccess;
    public CreateOnlineDocUploadsRequest() {
    }
    public CreateOnlineDocUploadsRequest(CreateOnlineDocUploadRequest[] items, bool allowpartialsuccess) {
      _items = items;
      _allowpartialsuccess = allowpartialsuccess;
    }
    public CreateOnlineDocUploadRequest[] Items {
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
