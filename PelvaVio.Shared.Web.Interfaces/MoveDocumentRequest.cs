/*
 * Serializable request to move one document, named by Id, to the folder given by ParentId, also
 * carrying Name, Description and MetaData values. Only the parameterless constructor exists, so
 * every field is set through its property. Any field left unset stays null or at its default.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class MoveDocumentRequest {
    private string _id;
    private string _name;
    private string _description;
    private DataCommonTypes.MetaData _metadata;
    private string _parentid;
    public MoveDocumentRequest() {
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
    public string Description {
      get {
        return _description;
      }
      set {
        _description = value;
      }
    }
    public DataCommonTypes.MetaData MetaData {
      get {
        return _metadata;
      }
      set {
        _metadata = value;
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
  }
}
