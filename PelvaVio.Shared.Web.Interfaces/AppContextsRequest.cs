using System;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Wraps an AppContextRequestCriteria by reference. It is null with the parameterless constructor
  /// that XmlSerializer calls.
  /// </summary>
  [Serializable]
  public sealed class AppContextsRequest {
    private AppContextRequestCriteria _criteria;
    public AppContextsRequest() {
    }
    public AppContextsRequest(AppContextRequestCriteria criteria) {
      _criteria = criteria;
    }
    public AppContextRequestCriteria Criteria {
      get {
        return _criteria;
      }
      set {
        _criteria = value;
      }
    }
  }
}
