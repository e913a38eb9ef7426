/*
 * Serializable request that carries a DocUploadRequestCriteria object from the data layer's
 * criteria types. The object is passed in through the constructor or the Criteria setter and is
 * neither read nor copied here.
 */
using System;
using DataCriteriaInterfaces = PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DocUploadsRequest {
    private DataCriteriaInterfaces.DocUploadRequestCriteria _criteria;
    public DocUploadsRequest() {
    }
    public DocUploadsRequest(DataCriteriaInterfaces.DocUploadRequestCriteria criteria) {
      _criteria = criteria;
    }
    public DataCriteriaInterfaces.DocUploadRequestCriteria Criteria {
      get {
        return _criteria;
      }
      set {
        _criteria = value;
      }
    }
  }
}
