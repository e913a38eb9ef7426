using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using BelnoRen.Proto;
using Google.ProtocolBuffers;

namespace PelvaVio.Client.DataModel.Protos
{
    /// <summary>
    /// A node of the REST cache (CachedRestService): the node message without its children,
    /// encrypted with the user's key, and the uuids of the children when their list is complete
    /// (the stored node's TotalChildren then equals ChildrenCount).
    /// </summary>
    public sealed partial class CacheEntry
    {
        /// <summary>The entry of <paramref name="message"/> (children dropped, not modified, no child list).</summary>
        public static CacheEntry FromMessage(NodeResponse.Types.Message message, byte[] key)
        {
            return Encrypt(CreateBuilder(), message, key).Build();
        }

        /// <summary>The node message kept in the entry.</summary>
        public NodeResponse.Types.Message Decrypt(byte[] key)
        {
            using (SymmetricAlgorithm aes = Cipher(key, Salt.ToByteArray()))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] data = Message.ToByteArray();
                return NodeResponse.Types.Message.ParseFrom(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Builder Encrypt(Builder entry, NodeResponse.Types.Message message, byte[] key)
        {
            byte[] salt = new byte[16];
            using (RNGCryptoServiceProvider rnd = new RNGCryptoServiceProvider())
                rnd.GetBytes(salt);
            byte[] plain = message.ToBuilder().ClearChildren().Build().ToByteArray();
            using (SymmetricAlgorithm aes = Cipher(key, salt))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
                return entry.SetSalt(ByteString.CopyFrom(salt)).SetMessage(ByteString.CopyFrom(encryptor.TransformFinalBlock(plain, 0, plain.Length)));
        }

        /// <summary>AES-CBC with the key (32 bytes: AES-256, 16: AES-128) and the salt as IV.</summary>
        private static SymmetricAlgorithm Cipher(byte[] key, byte[] salt)
        {
            AesManaged aes = new AesManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
            aes.Key = key.Length >= 32 ? key.Take(32).ToArray() : key.Take(16).ToArray();
            aes.IV = salt;
            return aes;
        }

        /// <summary>
        /// The changes the cache applies to a stored entry (given as its bytes); each returns the
        /// changed entry.
        /// </summary>
        public static class Actions
        {
            /// <summary>
            /// Replaces the node message, keeping the child list; the entry is no longer modified.
            /// A child list that no longer matches the node's TotalChildren is dropped.
            /// </summary>
            public static CacheEntry UpdateMessage(byte[] original, NodeResponse.Types.Message message, byte[] key)
            {
                CacheEntry entry = ParseFrom(original);
                Builder builder = Encrypt(entry.ToBuilder(), message, key).SetModified(false);
                if (!message.HasTotalChildren || message.TotalChildren != entry.ChildrenCount)
                    builder.ClearChildren();
                return builder.Build();
            }

            /// <summary>
            /// Adds the child's uuid to the list when missing; a complete list stays complete, as
            /// the node's TotalChildren grows with it.
            /// </summary>
            public static CacheEntry AddOrReplaceChild(byte[] original, string childUuid, byte[] key)
            {
                CacheEntry entry = ParseFrom(original);
                if (entry.ChildrenList.Contains(childUuid))
                    return entry;
                NodeResponse.Types.Message node = entry.Decrypt(key);
                Builder builder = entry.ToBuilder().AddChildren(childUuid);
                if (node.HasTotalChildren && node.TotalChildren == entry.ChildrenCount)
                    Encrypt(builder, node.ToBuilder().SetTotalChildren(node.TotalChildren + 1).Build(), key);
                return builder.Build();
            }

            /// <summary>Removes the child's uuid from the list; a complete list stays complete.</summary>
            public static CacheEntry RemoveChild(byte[] original, string childUuid, byte[] key)
            {
                CacheEntry entry = ParseFrom(original);
                if (!entry.ChildrenList.Contains(childUuid))
                    return entry;
                NodeResponse.Types.Message node = entry.Decrypt(key);
                Builder builder = entry.ToBuilder().ClearChildren().AddRangeChildren(entry.ChildrenList.Where(c => c != childUuid));
                if (node.HasTotalChildren && node.TotalChildren == entry.ChildrenCount)
                    Encrypt(builder, node.ToBuilder().SetTotalChildren(node.TotalChildren - 1).Build(), key);
                return builder.Build();
            }

            /// <summary>Marks the entry as changed on the server (it is then fetched again), or not.</summary>
            public static CacheEntry SetModified(byte[] original, bool modified, byte[] key)
            {
                return ParseFrom(original).ToBuilder().SetModified(modified).Build();
            }

            /// <summary>Sets the complete child list (the children's uuids), the node's TotalChildren with it.</summary>
            public static CacheEntry SetChildren(byte[] original, IEnumerable<NodeResponse.Types.Message> children, byte[] key)
            {
                CacheEntry entry = ParseFrom(original);
                string[] uuids = children.Select(c => c.VersionExProperties.Uuid).ToArray();
                NodeResponse.Types.Message node = entry.Decrypt(key);
                Builder builder = entry.ToBuilder().ClearChildren().AddRangeChildren(uuids);
                return Encrypt(builder, node.ToBuilder().SetTotalChildren(uuids.Length).Build(), key).Build();
            }
        }
    }
}
