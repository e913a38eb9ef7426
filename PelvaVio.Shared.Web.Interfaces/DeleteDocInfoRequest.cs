/*
 * Serializable request holding one Id. The Id can only be set through the property, since there is
 * no constructor that takes it.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DeleteDocInfoRequest {
    private string _id;
    public DeleteDocInfoRequest() {
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
  }
}
