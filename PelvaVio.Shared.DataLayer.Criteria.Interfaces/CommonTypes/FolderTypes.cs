using System;
using System.Collections.Generic;
using PelvaVio.Core;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    /// <summary>
    /// Constants defining the various types of FolderTypes within
    /// an Account Document Repository.
    /// </summary>
    [Serializable]
    public sealed class FolderTypes : EnumeratedValue
    {
        /// <summary>
        /// A dictionary rather than an array because the values skip 4 to 6. An array indexed by
        /// Value would need unused slots.
        /// </summary>
        private static readonly Dictionary<int, FolderTypes> ValueLookup = new Dictionary<int, FolderTypes>();
        private static readonly Dictionary<string, FolderTypes> NameLookup =
            new Dictionary<string, FolderTypes>(StringComparer.OrdinalIgnoreCase);

        public static readonly FolderTypes[] AllItems = null;
        public static readonly FolderTypes[] ActiveItems = null;

        private FolderTypes(int value, string name, bool active)
            : base(value, name, active)
        {
        }

        static FolderTypes()
        {
            // Values are not contiguous: after None (3) they resume at 7. From Custom on, the
            // AllItems index and the Value differ; for example, Custom is AllItems[4] with Value 7
            // and Organizer is AllItems[15] with Value 18.
            AllItems = new FolderTypes[]
	        {
                new FolderTypes(0, "Backup", true),
                new FolderTypes(1, "General", true),
                new FolderTypes(2, "Company", true),
                new FolderTypes(3, "None", true),
                new FolderTypes(7, "Custom", true),
                new FolderTypes(8, "Account", true),
                new FolderTypes(9, "Vault", true),
                new FolderTypes(10, "SystemRoot", true),
                new FolderTypes(11, "ApplicationRoot", true),
                new FolderTypes(12, "Application", true),
                new FolderTypes(13, "AppRoot", true),
                new FolderTypes(14, "AppType", true),
                new FolderTypes(15, "ApplicationContext", true),
                new FolderTypes(16, "Inbox", true),
                new FolderTypes(17, "Container", true),
                new FolderTypes(18, "Organizer", true),
	        };

            // Holds all sixteen items in AllItems order. A new folder type must be appended to
            // both arrays, and the property indexes below follow this position.
            ActiveItems = new FolderTypes[]
	        {
                AllItems[0],
                AllItems[1],
                AllItems[2],
                AllItems[3],
                AllItems[4],
                AllItems[5],
                AllItems[6],
                AllItems[7],
                AllItems[8],
                AllItems[9],
                AllItems[10],
                AllItems[11],
                AllItems[12],
                AllItems[13],
                AllItems[14],
                AllItems[15],
	        };

            foreach (FolderTypes item in AllItems)
            {
                // The indexer overwrites silently, so a duplicate Value would leave only the later
                // item reachable by cast. A duplicate name, by contrast, throws on the next line.
                ValueLookup[item.Value] = item;
                NameLookup.Add(item.Name, item);
            }
        }

        public static explicit operator int(FolderTypes type)
        {
            return type.Value;
        }

        public static explicit operator FolderTypes(int type)
        {
            // The ints 4, 5 and 6, negatives, and anything above 18 throw KeyNotFoundException.
            return ValueLookup[type];
        }

        public static bool TryParse(string text, out FolderTypes value)
        {
            // Lookup ignores case but not spelling. "AppRoot" and "ApplicationRoot" are distinct
            // entries with values 13 and 11. A null text throws ArgumentNullException.
            return NameLookup.TryGetValue(text, out value);
        }

        public static FolderTypes Parse(string text)
        {
            FolderTypes value;
            if (!TryParse(text, out value))
                throw new ArgumentException();
            return value;
        }

        public static bool operator ==(FolderTypes a, FolderTypes b)
        {
            if (object.ReferenceEquals(a, null))
                return object.ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(FolderTypes a, FolderTypes b)
        {
            if (object.ReferenceEquals(a, null))
                return !object.ReferenceEquals(b, null);
            return !a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            // Matches on type and Value, so FolderTypes.General never equals DocumentTypes.General
            // or SummaryTypes.General even though all have Value 1.
            return (obj is FolderTypes) &&
                ((obj as FolderTypes).Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// Gets a backup document
        /// </summary>
        public static FolderTypes Backup
        {
            get { return AllItems[0]; }
        }

        /// <summary>
        /// Determines if this document is a backup document
        /// </summary>
        public bool IsBackup
        {
            get { return (Value == AllItems[0].Value); }
        }

        /// <summary>
        /// Gets a General document
        /// </summary>
        public static FolderTypes General
        {
            get { return AllItems[1]; }
        }

        /// <summary>
        /// Determines if this document is a General document
        /// </summary>
        public bool IsGeneral
        {
            get { return (Value == AllItems[1].Value); }
        }

        /// <summary>
        /// Gets a Company document
        /// </summary>
        public static FolderTypes Company
        {
            get { return AllItems[2]; }
        }

        /// <summary>
        /// Determines if this document is a Company document
        /// </summary>
        public bool IsCompany
        {
            get { return (Value == AllItems[2].Value); }
        }

        /// <summary>
        /// Gets a "None" folder
        /// 
        /// This is a fake folder used by the GUI to allow
        /// a list of documents in a folder.
        /// </summary>
        public static FolderTypes None
        {
            // None is a listed item with Value 3 and parses from "None", so it round-trips through
            // the int cast and TryParse like any other folder type.
            get { return AllItems[3]; }
        }

        /// <summary>
        /// Determines if this folder is a "None" folder
        /// 
        /// This is a fake folder used by the GUI to allow
        /// a list of documents in a folder.
        /// </summary>
        public bool IsNone
        {
            get { return (Value == AllItems[3].Value); }
        }
        
        /// <summary>
        /// Gets a custom folder
        /// </summary>
        public static FolderTypes Custom
        {
            // Index 4 is the fifth array entry, which holds Value 7. These getters use array
            // position, not Value.
            get { return AllItems[4]; }
        }

        /// <summary>
        /// Determines if this document is a custom document
        /// </summary>
        public bool IsCustom
        {
            // AllItems[4].Value is 7, so this is true for (FolderTypes)7.
            get { return (Value == AllItems[4].Value); }
        }

        /// <summary>
        /// Gets a Account folder
        /// </summary>
        public static FolderTypes Account
        {
            get { return AllItems[5]; }
        }

        /// <summary>
        /// Determines if this document is a Account document
        /// </summary>
        public bool IsAccount
        {
            get { return (Value == AllItems[5].Value); }
        }

        /// <summary>
        /// Gets a Vault folder
        /// </summary>
        public static FolderTypes Vault
        {
            get { return AllItems[6]; }
        }

        /// <summary>
        /// Determines if this document is a Vault document
        /// </summary>
        public bool IsVault
        {
            get { return (Value == AllItems[6].Value); }
        }

        /// <summary>
        /// Gets a SystemRoot folder
        /// </summary>
        public static FolderTypes SystemRoot
        {
            get { return AllItems[7]; }
        }

        /// <summary>
        /// Determines if this document is a SystemRoot document
        /// </summary>
        public bool IsSystemRoot
        {
            get { return (Value == AllItems[7].Value); }
        }

        /// <summary>
        /// Gets a ApplicationRoot folder
        /// </summary>
        public static FolderTypes ApplicationRoot
        {
            get { return AllItems[8]; }
        }

        /// <summary>
        /// Determines if this document is a ApplicationRoot document
        /// </summary>
        public bool IsApplicationRoot
        {
            get { return (Value == AllItems[8].Value); }
        }

        /// <summary>
        /// Gets a Application folder
        /// </summary>
        public static FolderTypes Application
        {
            get { return AllItems[9]; }
        }

        /// <summary>
        /// Determines if this document is a Application document
        /// </summary>
        public bool IsApplication
        {
            get { return (Value == AllItems[9].Value); }
        }

        /// <summary>
        /// Gets a AppRoot folder
        /// </summary>
        public static FolderTypes AppRoot
        {
            get { return AllItems[10]; }
        }

        /// <summary>
        /// Determines if this document is a AppRoot document
        /// </summary>
        public bool IsAppRoot
        {
            get { return (Value == AllItems[10].Value); }
        }

        /// <summary>
        /// Gets a AppType folder
        /// </summary>
        public static FolderTypes AppType
        {
            get { return AllItems[11]; }
        }

        /// <summary>
        /// Determines if this document is a AppType document
        /// </summary>
        public bool IsAppType
        {
            get { return (Value == AllItems[11].Value); }
        }

        /// <summary>
        /// Gets a ApplicationContext folder
        /// </summary>
        public static FolderTypes ApplicationContext
        {
            get { return AllItems[12]; }
        }

        /// <summary>
        /// Determines if this document is a ApplicationContext document
        /// </summary>
        public bool IsApplicationContext
        {
            get { return (Value == AllItems[12].Value); }
        }

        /// <summary>
        /// Gets a Inbox folder
        /// </summary>
        public static FolderTypes Inbox
        {
            get { return AllItems[13]; }
        }

        /// <summary>
        /// Determines if this document is a Inbox document
        /// </summary>
        public bool IsInbox
        {
            get { return (Value == AllItems[13].Value); }
        }

        /// <summary>
        /// Gets a Container folder
        /// </summary>
        public static FolderTypes Container
        {
            get { return AllItems[14]; }
        }

        /// <summary>
        /// Determines if this document is a Container document
        /// </summary>
        public bool IsContainer
        {
            get { return (Value == AllItems[14].Value); }
        }

        /// <summary>
        /// Gets a Organizer folder
        /// </summary>
        public static FolderTypes Organizer
        {
            // The last entry, index 15, holds Value 18.
            get { return AllItems[15]; }
        }

        /// <summary>
        /// Determines if this document is a Organizer document
        /// </summary>
        public bool IsOrganizer
        {
            get { return (Value == AllItems[15].Value); }
        }
    }
}
