using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// Success defaults to false, so the paths are read only when the server found the inbox.
  /// InboxOnlyPath is the inbox's path within the inbox tree, FullFolderPath its full folder path.
  /// </summary>
  [Serializable]
  public sealed class RelatedInboxInfoReply {
    private bool _success;
    private string _inboxonlypath;
    private string _fullfolderpath;
    public RelatedInboxInfoReply() {
    }
    public bool Success {
      get {
        return _success;
      }
      set {
        _success = value;
      }
    }
    public string InboxOnlyPath {
      get {
        return _inboxonlypath;
      }
      set {
        _inboxonlypath = value;
      }
    }
    public string FullFolderPath {
      get {
        return _fullfolderpath;
      }
      set {
        _fullfolderpath = value;
      }
    }
  }
}
