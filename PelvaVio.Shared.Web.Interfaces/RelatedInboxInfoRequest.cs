using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Asks for the inbox related to a folder, given the folder's id.
  /// </summary>
  [Serializable]
  public sealed class RelatedInboxInfoRequest {
    private string _relatedfolderid;
    public RelatedInboxInfoRequest() {
    }
    public RelatedInboxInfoRequest(string relatedfolderid) {
      _relatedfolderid = relatedfolderid;
    }
    public string RelatedFolderId {
      get {
        return _relatedfolderid;
      }
      set {
        _relatedfolderid = value;
      }
    }
  }
}
