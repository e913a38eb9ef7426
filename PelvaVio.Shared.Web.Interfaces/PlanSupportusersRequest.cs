/*
 * Serializable request holding one Id, set through the one-argument constructor or the Id setter.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class PlanSupportusersRequest {
    private string _id;
    public PlanSupportusersRequest() {
    }
    public PlanSupportusersRequest(string id) {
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
