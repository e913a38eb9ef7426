/*
 * Serializable result carrying a string array in Items together with Success and Error. The three
 * fields are independent, so Items may be null whether or not Success is true.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class PlanSupportusersReply {
    private string[] _items;
    private string _error;
    private bool _success;
    public PlanSupportusersReply() {
    }
    public string[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
    public string Error {
      get {
        return _error;
      }
      set {
        _error = value;
      }
    }
    public bool Success {
      get {
        return _success;
      }
      set {
        _success = value;
      }
    }
  }
}
