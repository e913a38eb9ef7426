/*
 * Defines the generated import status enum and turns off documentation and obsolete-member
 * warnings for the generated code.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Import.Implementation {
  
  #region Enums
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public enum ImportStatus {
    /// <summary>
    /// STATUS_UNKNOWN is zero, so default(ImportStatus) and any unset status read as unknown.
    /// </summary>
    STATUS_UNKNOWN = 0,
    STATUS_FAILED = 1,
    STATUS_SUCCESS = 2,
    STATUS_SELECTED = 3,
  }
  #endregion
  
}

#endregion Designer generated code
