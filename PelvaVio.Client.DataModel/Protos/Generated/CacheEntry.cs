/*
 * Holds an extension registration method with an empty body and a Descriptor field that the static
 * constructor sets to null. No message types are declared, so calling RegisterAllExtensions leaves
 * the registry unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.DataModel.Protos.Generated {

  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class CacheEntry {

    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Descriptor
    static CacheEntry() {
      Descriptor = null;
    }
    #endregion

  }
  #region Messages


  #endregion Messages

}

#endregion Designer generated code
