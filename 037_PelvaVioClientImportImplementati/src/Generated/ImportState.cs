using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Import.Implementation.Generated {
  /// <summary>
  /// Protocol buffer holder with no messages or extensions; RegisterAllExtensions adds nothing.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class ImportState {
    
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    /// <summary>
    /// The descriptor is always null, so code that reads Descriptor gets nothing to work with.
    /// </summary>
    static ImportState() {
      Descriptor = null;
    }
  }
}
