/*
 * Serializable request holding one Id, set through the one-argument constructor or the Id setter.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class PrincipalInfosRequest {
    private string _id;
    public PrincipalInfosRequest() {
    }
    public PrincipalInfosRequest(string id) {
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
