/*
 * Serializable request naming one item by Id together with an array of TransactionAssociation
 * parents. The constructor and the setter keep the array reference exactly as passed, so later
 * changes to that array show through Parents.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CopyDocumentToRequest {
    private string _id;
    private DataCommonTypes.TransactionAssociation[] _parents;
    public CopyDocumentToRequest() {
    }
    public CopyDocumentToRequest(string id, DataCommonTypes.TransactionAssociation[] parents) {
      _id = id;
      _parents = parents;
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    public DataCommonTypes.TransactionAssociation[] Parents {
      get {
        return _parents;
      }
      set {
        _parents = value;
      }
    }
  }
}
