/*
 * Serializable details returned inside CreateDocUploadReply, holding an Id plus two megabyte
 * counters for disk space.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateDocUploadReplyInfo {
    private string _id;
    private int _diskspaceavailablemb;
    private int _diskspaceusedmb;
    public CreateDocUploadReplyInfo() {
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
    /// <summary>
    /// Marked Obsolete with no message, so any code using either counter gets a build warning. Both
    /// fields are still stored and serialized like the rest.
    /// </summary>
    [Obsolete]
    public int DiskSpaceAvailableMB {
      get {
        return _diskspaceavailablemb;
      }
      set {
        _diskspaceavailablemb = value;
      }
    }
    [Obsolete]
    public int DiskSpaceUsedMB {
      get {
        return _diskspaceusedmb;
      }
      set {
        _diskspaceusedmb = value;
      }
    }
  }
}
