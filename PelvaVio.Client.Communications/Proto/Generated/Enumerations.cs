// Rebuilt for this project in the generated style of ProtoGen 2.4.1 (protobuf-csharp-port): holder of Enumerations.proto (its enums TransferFlags and TransferState are in Protocol.cs).
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace PelvaVio.Client.Communications.Proto.Generated {
  public static partial class Enumerations {
    public static pbd::FileDescriptor Descriptor { get { return descriptor; } }
    private static pbd::FileDescriptor descriptor;
    /// <summary>
    /// Builds this file's descriptor from the embedded serialized bytes, with no dependencies. The
    /// assigner only stores the root and binds nothing else.
    /// </summary>
    static Enumerations() {
      byte[] descriptorData = global::System.Convert.FromBase64String("ChJFbnVtZXJhdGlvbnMucHJvdG8SGlNWYXVsdC5DbGllbnQuUHJvdG9CdWZmZXJzKisKDVRyYW5zZmVyRmxhZ3MSCgoGTk9STUFMEAASDgoKQ09NUFJFU1NFRBABKlUKDVRyYW5zZmVyU3RhdGUSDgoKSU5QUk9HUkVTUxABEgoKBlBBVVNFRBACEg0KCUNBTkNFTExFRBADEg0KCUNPTVBMRVRFRBAEEgoKBkZBSUxFRBAF");
      pbd::FileDescriptor.InternalDescriptorAssigner assigner = delegate(pbd::FileDescriptor root) {
        descriptor = root;
        // Null tells the library there are no extensions to register.
        return null;
      };
      pbd::FileDescriptor.InternalBuildGeneratedFileFrom(descriptorData, new pbd::FileDescriptor[] {  }, assigner);
    }
    /// <summary>
    /// Empty because this file registers no extensions.
    /// </summary>
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) { }
  }
}
#pragma warning restore 1591, 0612, 3021
