using System;
using BelnoRen.Core;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel.Navigation
{
    // there is no difference between a "vault" and a directory
    // but for clarity we define VaultNode for vaults
    public class VaultNode : FolderNode
    {
        public VaultNode(RestConnection conn, AbsolutePath uri) : base(conn, uri) { }

        public VaultNode(RestConnection conn, NodeResponse.Types.Message node) : base(conn, node) { }

        /// <summary>
        /// Alias for Uri, kept so vault callers can ask for a folder URI.
        /// </summary>
        public AbsolutePath FolderUri { get { return this.Uri; } }

        /// <summary>How many levels below the vault a fetch includes (GetVault's depth).</summary>
        public static class Levels
        {
            /// <summary>The vault alone.</summary>
            public const int Self = 0;
            /// <summary>The vault and its direct children.</summary>
            public const int Children = 1;
        }
    }
}
