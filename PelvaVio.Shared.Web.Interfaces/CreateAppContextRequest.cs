using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// One context to create: its name and type, the parent folder it goes under and the outside
  /// record it stands for.
  /// </summary>
  [Serializable]
  public sealed class CreateAppContextRequest {
    private string _name;
    private string _type;
    private string _parentid;
    private string _lookupid;
    public CreateAppContextRequest() {
    }
    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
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
    public string ParentId {
      get {
        return _parentid;
      }
      set {
        _parentid = value;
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
  }
}
