/*
 * Serializable folder node that forms a tree. Each node holds its ParentId, Id, Name, integer
 * Type, a Vault flag, four document permission flags (read, create, delete, write) and an array of
 * child nodes of the same type. The tree is built by whoever fills Children. This type neither
 * walks the tree nor checks that a child's ParentId matches its parent's Id.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class FolderStructureReply {
    private string _parentid;
    private string _id;
    private string _name;
    private int _type;
    private bool _vault;
    /// <summary>
    /// Children may be null or empty. HasChildren is a separate flag that is not computed from the
    /// array, so the two match only if the code filling them keeps them in step.
    /// </summary>
    private FolderStructureReply[] _children;
    private bool _haschildren;
    private bool _readdocuments;
    private bool _createdocuments;
    private bool _deletedocuments;
    private bool _writedocuments;
    public FolderStructureReply() {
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
    public bool Vault {
      get {
        return _vault;
      }
      set {
        _vault = value;
      }
    }
    public FolderStructureReply[] Children {
      get {
        return _children;
      }
      set {
        _children = value;
      }
    }
    public bool HasChildren {
      get {
        return _haschildren;
      }
      set {
        _haschildren = value;
      }
    }
    public bool ReadDocuments {
      get {
        return _readdocuments;
      }
      set {
        _readdocuments = value;
      }
    }
    public bool CreateDocuments {
      get {
        return _createdocuments;
      }
      set {
        _createdocuments = value;
      }
    }
    public bool DeleteDocuments {
      get {
        return _deletedocuments;
      }
      set {
        _deletedocuments = value;
      }
    }
    public bool WriteDocuments {
      get {
        return _writedocuments;
      }
      set {
        _writedocuments = value;
      }
    }
  }
}
