using System;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// One application context: the vault folder kept for an outside record (Type and LookupId),
  /// with its parent and the folders associated with it. Every field is null until set.
  /// </summary>
  [Serializable]
  public sealed class AppContextReply {
    private string _id;
    private string _lookupid;
    private string _name;
    private string _parentid;
    private string _parentname;
    private string _type;
    private FolderAssociation[] _associations;
    public AppContextReply() {
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    public string LookupId {
      get {
        return _lookupid;
      }
      set {
        _lookupid = value;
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
    public string ParentId {
      get {
        return _parentid;
      }
      set {
        _parentid = value;
      }
    }
    public string ParentName {
      get {
        return _parentname;
      }
      set {
        _parentname = value;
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
    public FolderAssociation[] Associations {
      get {
        return _associations;
      }
      set {
        _associations = value;
      }
    }
  }
}
