/*
 * Serializable detail object carrying only an Id, returned inside CreateOnlineDocUploadReply.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces {
  [Serializable]
  public sealed class CreateOnlineDocUploadReplyInfo {
    private string _id;
    public CreateOnlineDocUploadReplyInfo() {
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
