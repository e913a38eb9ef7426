/*
 * Serializable request for item details, naming the item through LookupId, FolderId, InboxId and a
 * MetaData value. This type treats all four as optional: the constructor stores each as given,
 * nulls included. Which of them is used to find the item is decided by the receiver.
 */
using System;
using DataCommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class ItemDetailRequest {
    private string _lookupid;
    private string _folderid;
    private string _inboxid;
    private DataCommonTypes.MetaData _metadata;
    public ItemDetailRequest() {
    }
    public ItemDetailRequest(string lookupid, string folderid, string inboxid, DataCommonTypes.MetaData metadata) {
      _lookupid = lookupid;
      _folderid = folderid;
      _inboxid = inboxid;
      _metadata = metadata;
    }
    public string LookupId {
      get {
        return _lookupid;
      }
      set {
        _lookupid = value;
      }
    }
    public string FolderId {
      get {
        return _folderid;
      }
      set {
        _folderid = value;
      }
    }
    public string InboxId {
      get {
        return _inboxid;
      }
      set {
        _inboxid = value;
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
