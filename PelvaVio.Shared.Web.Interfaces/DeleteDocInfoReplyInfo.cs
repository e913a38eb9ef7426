/*
 * Serializable detail object inside DeleteDocInfoReply, holding a single Id string.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class DeleteDocInfoReplyInfo {
    private string _id;
    public DeleteDocInfoReplyInfo() {
    }
    public string Id {
      get {
        return _id;
      }
      set {
        _id = value;
      }
    }
  }
}
