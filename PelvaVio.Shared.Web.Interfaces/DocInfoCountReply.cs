using System;

namespace PelvaVio.Client.Web.Interfaces {
  /// <summary>
  /// No caller reads or sets a member of this message yet; it travels empty.
  /// </summary>
  [Serializable]
  public sealed class DocInfoCountReply {
    public DocInfoCountReply() {
    }
  }
}
