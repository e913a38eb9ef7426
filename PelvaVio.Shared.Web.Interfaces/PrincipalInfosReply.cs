/*
 * Serializable wrapper holding a PrincipalInfoReply array in Items, null until assigned.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class PrincipalInfosReply {
    private PrincipalInfoReply[] _items;
    public PrincipalInfosReply() {
    }
    public PrincipalInfoReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
