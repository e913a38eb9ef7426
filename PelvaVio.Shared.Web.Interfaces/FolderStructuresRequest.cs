/*
 * Serializable request wrapping a FolderStructureRequestCriteria object from the data layer's
 * criteria types. The object is set by the constructor or the Criteria setter and kept as the same
 * reference.
 */
using System;
using DataCriteriaInterfaces = PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class FolderStructuresRequest {
    private DataCriteriaInterfaces.FolderStructureRequestCriteria _criteria;
    public FolderStructuresRequest() {
    }
    public FolderStructuresRequest(DataCriteriaInterfaces.FolderStructureRequestCriteria criteria) {
      _criteria = criteria;
    }
    public DataCriteriaInterfaces.FolderStructureRequestCriteria Criteria {
      get {
        return _criteria;
      }
      set {
        _criteria = value;
      }
    }
  }
}
