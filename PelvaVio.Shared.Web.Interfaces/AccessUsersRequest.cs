/*
 * Serializable request carrying a single Id string, set either through the one-argument
 * constructor or through the Id property.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class AccessUsersRequest {
    private string _id;
    public AccessUsersRequest() {
    }
    public AccessUsersRequest(string id) {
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
