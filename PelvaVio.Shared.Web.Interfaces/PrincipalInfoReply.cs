/*
 * Serializable record of one principal, holding DisplayName, UserId and Type as plain strings.
 * Type is free text rather than an enum, so its allowed values are set by whoever fills it.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class PrincipalInfoReply {
    private string _displayname;
    private string _userid;
    private string _type;
    public PrincipalInfoReply() {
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
    public string Type {
      get {
        return _type;
      }
      set {
        _type = value;
      }
    }
  }
}
