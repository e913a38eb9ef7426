/*
 * Serializable flat folder record holding ParentId, Id, Name and an integer Type. Type is a raw
 * int whose values are not defined here. ParentId links records only by string, with no check that
 * the parent exists.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class FolderReply {
    private string _parentid;
    private string _id;
    private string _name;
    private int _type;
    public FolderReply() {
    }
    public string ParentId {
      get {
        return _parentid;
      }
      set {
        _parentid = value;
      }
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
      }
    }
    public int Type {
      get {
        return _type;
      }
      set {
        _type = value;
      }
    }
  }
}
