/*
 * Serializable request holding one Id, set by the one-argument constructor or the Id setter.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class GetDocumentLinkRequest {
    private string _id;
    public GetDocumentLinkRequest() {
    }
    public GetDocumentLinkRequest(string id) {
      _id = id;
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
