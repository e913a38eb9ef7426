/*
 * Serializable wrapper around an array of AccessUserReply entries. The array is stored and
 * returned as the same reference, and is null until assigned.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class AccessUsersReply {
    private AccessUserReply[] _items;
    public AccessUsersReply() {
    }
    public AccessUserReply[] Items {
      get {
        return _items;
      }
      set {
        _items = value;
      }
    }
  }
}
