/*
 * Serializable request wrapping a FolderRequestCriteria object. The constructor and setter store
 * the reference as given, and the default constructor leaves it null.
 */
using System;
using DataCriteriaInterfaces = PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class FoldersRequest {
    private DataCriteriaInterfaces.FolderRequestCriteria _criteria;
    public FoldersRequest() {
    }
    public FoldersRequest(DataCriteriaInterfaces.FolderRequestCriteria criteria) {
      _criteria = criteria;
    }
    public DataCriteriaInterfaces.FolderRequestCriteria Criteria {
      get {
        return _criteria;
      }
      set {
        _criteria = value;
      }
    }
  }
}
