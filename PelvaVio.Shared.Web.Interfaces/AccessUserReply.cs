/*
 * Serializable holder pairing a user's display name with a user id. Both are plain strings stored
 * exactly as given, null by default, with no checks.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class AccessUserReply {
    private string _displayname;
    private string _userid;
    public AccessUserReply() {
    }
    public string DisplayName {
      get {
        return _displayname;
      }
      set {
        _displayname = value;
      }
    }
    public string UserId {
      get {
        return _userid;
      }
      set {
        _userid = value;
      }
    }
  }
}
