/*
 * Serializable description of an upload identified by a Uri string. It holds the target ParentId,
 * name, Uri, local path, description, computer id and metadata. Unlike CreateDocUploadRequest, it
 * has none of the length, chunk or checksum fields.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateOnlineDocUploadRequest {
    private string _parentid;
    private string _name;
    private string _uri;
    private string _localpath;
    private string _description;
    private string _computerid;
    private DataCommonTypes.MetaData _metadata;
    public CreateOnlineDocUploadRequest() {
    }
    public string ParentId {
      get {
        return _parentid;
      }
      set {
        _parentid = value;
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
    /// <summary>
    /// Uri is a plain string that is not parsed or checked here, so any value passes through
    /// unchanged.
    /// </summary>
    public string Uri {
      get {
        return _uri;
      }
      set {
        _uri = value;
      }
    }
    public string LocalPath {
      get {
        return _localpath;
      }
      set {
        _localpath = value;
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
    public string ComputerID {
      get {
        return _computerid;
      }
      set {
        _computerid = value;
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
  }
}
