/*
 * Serializable request describing a change from an old folder id and old metadata to a new folder
 * id, new metadata, new title and new description. All six values are stored exactly as they
 * arrive from the full constructor or the setters. Nothing here compares old with new or rejects
 * nulls, so any such rule is left to whoever reads the request.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class ChangeItemDetailRequest {
    private string _oldfolderid;
    private DataCommonTypes.MetaData _oldmetadata;
    private string _newfolderid;
    private DataCommonTypes.MetaData _newmetadata;
    private string _newtitle;
    private string _newdescription;
    /// <summary>
    /// The parameterless constructor leaves every field at its default, which is null for the four
    /// strings, so each value must then be set through its property.
    /// </summary>
    public ChangeItemDetailRequest() {
    }
    public ChangeItemDetailRequest(string oldfolderid, DataCommonTypes.MetaData oldmetadata, string newfolderid, DataCommonTypes.MetaData newmetadata, string newtitle, string newdescription) {
      _oldfolderid = oldfolderid;
      _oldmetadata = oldmetadata;
      _newfolderid = newfolderid;
      _newmetadata = newmetadata;
      _newtitle = newtitle;
      _newdescription = newdescription;
    }
    public string OldFolderId {
      get {
        return _oldfolderid;
      }
      set {
        _oldfolderid = value;
      }
    }
    public DataCommonTypes.MetaData OldMetaData {
      get {
        return _oldmetadata;
      }
      set {
        _oldmetadata = value;
      }
    }
    public string NewFolderId {
      get {
        return _newfolderid;
      }
      set {
        _newfolderid = value;
      }
    }
    public DataCommonTypes.MetaData NewMetaData {
      get {
        return _newmetadata;
      }
      set {
        _newmetadata = value;
      }
    }
    public string NewTitle {
      get {
        return _newtitle;
      }
      set {
        _newtitle = value;
      }
    }
    public string NewDescription {
      get {
        return _newdescription;
      }
      set {
        _newdescription = value;
      }
    }
  }
}
