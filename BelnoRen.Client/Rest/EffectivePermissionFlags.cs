// Written for this project (the BelnoRen client SDK did not come with the parts): the bits of a
// node's YourPermissions (the signed-in user's effective rights on it).
using System;
using System.Collections.Generic;

namespace BelnoRen.Rest
{
    public static class EffectivePermissionFlags
    {
        public const int Read = 0x1;
        public const int Write = 0x2;
        public const int Create = 0x4;
        public const int Delete = 0x8;
        public const int ChangePermissions = 0x20;
        public const int TakeOwnership = 0x40;
        public const int CreateEntities = 0x8000;
        public const int UseAutoRefresh = 0x400000;
        public const int UseESignature = 0x800000;

        private static readonly KeyValuePair<int, string>[] Names =
        {
            new KeyValuePair<int, string>(Read, "Read"),
            new KeyValuePair<int, string>(Write, "Write"),
            new KeyValuePair<int, string>(Create, "Create"),
            new KeyValuePair<int, string>(Delete, "Delete"),
            new KeyValuePair<int, string>(ChangePermissions, "Change permissions"),
            new KeyValuePair<int, string>(TakeOwnership, "Take ownership"),
        };

        public static bool CanDelete(int permissions)
        {
            return (permissions & Delete) != 0;
        }

        public static bool CanUseESignature(int permissions)
        {
            return (permissions & UseESignature) != 0;
        }

        /// <summary>The rights among Read..Take ownership that are set, joined by ", "; "None" when there are none.</summary>
        public static string GetDisplayString(int permissions)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<int, string> name in Names)
                if ((permissions & name.Key) != 0)
                    parts.Add(name.Value);
            return parts.Count == 0 ? "None" : String.Join(", ", parts.ToArray());
        }
    }
}
