/*
 * A serializable record, read through CreateAppContextReply.Info, whose five properties each just
 * get and set a private field with no checks, so every one is null until the server sets it.
 */
using System;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// What the server assigned to a created context: its id, where it was placed and its
  /// associated folders.
  /// </summary>
  [Serializable]
  public sealed class CreateAppContextReplyInfo {
    private string _id;
    private string _lookupid;
    private string _parentid;
    private string _parentname;
    /// <summary>
    /// Associations is null until assigned, which is not the same as an empty array, so callers
    /// should test for null before iterating it.
    /// </summary>
    private FolderAssociation[] _associations;
    public CreateAppContextReplyInfo() {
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
