/*
 * Defines a fixed set of 144 object-type entries. Each entry pairs a value string with a name. All
 * of them are built once in the static constructor and exposed through the AllItems and
 * ActiveItems arrays, one static property per entry and one IsX check per entry. Two dictionaries
 * built in that same constructor turn a string back into an entry: the explicit string cast reads
 * the value table, TryParse and Parse read the name table, and FromString tries the value table
 * and then the name table. Equality, hashing and ToString all go through Value alone, so two
 * entries that share a value compare equal even though their names differ. The static properties
 * read AllItems by position, so the order of that array is part of the contract.
 */
namespace PelvaVio.Core.Constants
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Equals and GetHashCode look only at Value, so an instance rebuilt by serialization still
    /// compares equal to the matching static entry, even though it is a different object.
    /// </summary>
    [Serializable]
    public sealed class ObjectTypes : NamedValueMap<string>, IObjectType
    {
        /// <summary>
        /// Maps each value string, compared ordinally and case-sensitively, to an entry. Values
        /// repeat in AllItems: "GroupMembers" appears twice and "ClosedAccount" appears twice. For
        /// each repeated value this table keeps the entry added last, because the loop in the
        /// static constructor overwrites earlier ones.
        /// </summary>
        private static readonly Dictionary<string, ObjectTypes> ValueLookup
            = new Dictionary<string, ObjectTypes>(StringComparer.Ordinal);

        /// <summary>
        /// Maps each name to its entry, ignoring case under ordinal rules, so "docinfo" and
        /// "DocInfo" find the same entry. Names must be unique under this comparer, because the
        /// static constructor adds them with Add rather than the indexer.
        /// </summary>
        private static readonly Dictionary<string, ObjectTypes> NameLookup
            = new Dictionary<string, ObjectTypes>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Both arrays start as null here and are filled in by the static constructor. The runtime
        /// runs that constructor after these field initializers and before any static member is
        /// used, so callers see the arrays already populated.
        /// </summary>
        public static readonly ObjectTypes[] AllItems = null;
        /// <summary>
        /// ActiveItems is a second array over the same instances, not over copies. An entry taken
        /// from either array is the same object as the one in the other and the one returned by the
        /// matching static property.
        /// </summary>
        public static readonly ObjectTypes[] ActiveItems = null;

        /// <summary>
        /// The constructor is private, so the entries built in the static constructor are the only
        /// instances this code creates. The three arguments go to the base class, and the lookups
        /// key on its Value and Name.
        /// </summary>
        private ObjectTypes(string value, string name, bool active)
            : base(value, name, active)
        {
        }

        /// <summary>
        /// Builds the table in three steps that must stay in this order: create every entry, copy
        /// them into ActiveItems, then index them by value and by name. If any step throws, the
        /// type fails to initialize, and every later use of ObjectTypes throws
        /// TypeInitializationException.
        /// </summary>
        static ObjectTypes()
        {
            // The static properties below return entries by their position in this array.
            // Inserting or reordering an entry therefore shifts every property after it; new
            // entries belong at the end, with a matching property pair. Each entry is (value,
            // name, active), and most use one string for both. Some differ, such as value
            // "Document" with name "DocInfo", "RootObject" with "Root", "QBT" with
            // "QuickBooksTransactionStickyNoteId" and "NULL" with "NullObject". Every entry here
            // passes true for active.
            AllItems = new ObjectTypes[]
                {
                    new ObjectTypes("PendingOrganizationalUnit", "PendingOrganizationalUnit", true),
                    new ObjectTypes("OrganizationalUnit", "OrganizationalUnit", true),
                    new ObjectTypes("Affiliate", "Affiliate", true),
                    new ObjectTypes("EmailTemplateRequest", "EmailTemplateRequest", true),
                    new ObjectTypes("EmailTemplate", "EmailTemplate", true),
                    new ObjectTypes("CouponRequest", "CouponRequest", true),
                    new ObjectTypes("Coupon", "Coupon", true),
                    new ObjectTypes("ClosedVault", "ClosedVault", true),
                    new ObjectTypes("ClosedVaultRecord", "ClosedVaultRecord", true),
                    new ObjectTypes("MaintenanceWindow", "MaintenanceWindow", true),
                    new ObjectTypes("BonusPack", "BonusPack", true),
                    new ObjectTypes("GroupMembers", "GroupMember", true),
                    new ObjectTypes("User", "User", true),
                    new ObjectTypes("Group", "Group", true),
                    new ObjectTypes("GroupMembers", "GroupMembers", true),
                    new ObjectTypes("Vault", "Vault", true),
                    new ObjectTypes("Folder", "Folder", true),
                    new ObjectTypes("AppContext", "AppContext", true),
                    new ObjectTypes("Document", "DocInfo", true),
                    new ObjectTypes("DocumentUpload", "DocUpload", true),
                    new ObjectTypes("RootObject", "Root", true),
                    new ObjectTypes("MyFolders", "MyFolders", true),
                    new ObjectTypes("MyFoldersRoot", "MyFoldersRoot", true),
                    new ObjectTypes("BillingPlan", "BillingPlan", true),
                    new ObjectTypes("CardOnFile", "CardOnFile", true),
                    new ObjectTypes("FolderSummary", "FolderSummary", true),
                    new ObjectTypes("VaultAccess", "VaultAccess", true),
                    new ObjectTypes("VaultMembers", "VaultMembers", true),
                    new ObjectTypes("VaultSingleAccess", "VaultSingleAccess", true),
                    new ObjectTypes("VaultStructure", "VaultStructure", true),
                    new ObjectTypes("StickyNote", "StickyNote", true),
                    new ObjectTypes("QBT", "QuickBooksTransactionStickyNoteId", true),
                    new ObjectTypes("PendingVault", "PendingVault", true),
                    new ObjectTypes("SearchIndex", "SearchIndex", true),
                    new ObjectTypes("BillingHistory", "BillingHistory", true),
                    new ObjectTypes("ReferralType", "ReferralType", true),
                    new ObjectTypes("Address", "Address", true),
                    new ObjectTypes("WorkflowTask", "WorkflowTask", true),
                    new ObjectTypes("ClientNotification", "ClientNotification", true),
                    new ObjectTypes("EnabledWorkflowTask", "EnabledWorkflowTask", true),
                    new ObjectTypes("AccountMembers", "AccountMembers", true),
                    new ObjectTypes("PendingAffiliate", "PendingAffiliate", true),
                    new ObjectTypes("AffiliateCode", "AffiliateCode", true),
                    new ObjectTypes("AffiliateReferral", "AffiliateReferral", true),
                    new ObjectTypes("ClosedAccount", "ClosedAccount", true),
                    new ObjectTypes("ClosedAccount", "ClosedAccountRecord", true),
                    new ObjectTypes("Company", "Company", true),
                    new ObjectTypes("PendingRoot", "PendingRoot", true),
                    new ObjectTypes("AdminRoot", "AdminRoot", true),
                    new ObjectTypes("PendingAddress", "PendingAddress", true),
                    new ObjectTypes("PendingCardOnFile", "PendingCardOnFile", true),
                    new ObjectTypes("BackupSet", "BackupSet", true),
                    new ObjectTypes("BackupMedia", "BackupMedia", true),
                    new ObjectTypes("ClosedOrganizationalUnit", "ClosedOrganizationalUnit", true),
                    new ObjectTypes("StringConstants", "StringConstants", true),
                    new ObjectTypes("UploadStatus", "UploadStatus", true),
                    new ObjectTypes("Marketplace", "Marketplace", true),
                    new ObjectTypes("DocVersion", "DocVersion", true),
                    new ObjectTypes("NULL", "NullObject", true),
                    new ObjectTypes("Credit", "Credit", true),
                    new ObjectTypes("CreditRequest", "CreditRequest", true),
                    new ObjectTypes("SupportTicket", "SupportTicket", true),
                    new ObjectTypes("AllCoupons", "AllCoupons", true),
                    new ObjectTypes("SQLStatus", "SQLStatus", true),
                    new ObjectTypes("AffiliateDetail", "AffiliateDetail", true),
                    new ObjectTypes("AffiliateSummary", "AffiliateSummary", true),
                    new ObjectTypes("AffiliateCodeClicks", "AffiliateCodeClicks", true),
                    new ObjectTypes("UserEvent", "UserEvent", true),
                    new ObjectTypes("OrganizationalUnitEvent", "OrganizationalUnitEvent", true),
                    new ObjectTypes("GreenList", "GreenList", true),
                    new ObjectTypes("CustomStyleSettings", "CustomStyleSettings", true),
                    new ObjectTypes("Subdomains", "Subdomains", true),
                    new ObjectTypes("Reports", "Reports", true),
                    new ObjectTypes("AppRoot", "AppRoot", true),
                    new ObjectTypes("AppType", "AppType", true),
                    new ObjectTypes("Nonce", "Nonce", true),
                    new ObjectTypes("ClientId", "ClientId", true),
                    new ObjectTypes("TokenKeys", "TokenKeys", true),
                    new ObjectTypes("AllowedDomains", "AllowedDomains", true),
                    new ObjectTypes("ActivityLogEvent", "ActivityLogEvent", true),
                    new ObjectTypes("EventNotificationPreferences", "EventNotificationPreferences", true),
                    new ObjectTypes("UserEventNotificationSetting", "UserEventNotificationSetting", true),
                    new ObjectTypes("EventNotificationLog", "EventNotificationLog", true),
                    new ObjectTypes("DBChanges", "DBChanges", true),
                    new ObjectTypes("Delegations", "Delegations", true),
                    new ObjectTypes("ApplicationSuggestion", "ApplicationSuggestion", true),
                    new ObjectTypes("TmpLogo", "TmpLogo", true),
                    new ObjectTypes("AppAlias", "AppAlias", true),
                    new ObjectTypes("RecordMapping", "RecordMapping", true),
                    new ObjectTypes("AppAliasType", "AppAliasType", true),
                    new ObjectTypes("OAuthToken", "OAuthToken", true),
                    new ObjectTypes("OAuthEndpoint", "OAuthEndpoint", true),
                    new ObjectTypes("DeletedFolder", "DeletedFolder", true),
                    new ObjectTypes("DeletedDocInfo", "DeletedDocInfo", true),
                    new ObjectTypes("FolderRestore", "FolderRestore", true),
                    new ObjectTypes("DocInfoRestore", "DocInfoRestore", true),
                    new ObjectTypes("DeletedFolderInfo", "DeletedFolderInfo", true),
                    new ObjectTypes("DeletedDocInfoInfo", "DeletedDocInfoInfo", true),
                    new ObjectTypes("PermDeletedDoc", "PermDeletedDoc", true),
                    new ObjectTypes("PermDeletedFolder", "PermDeletedFolder", true),
                    new ObjectTypes("DocVersionMapping", "DocVersionMapping", true),
                    new ObjectTypes("DocVersionMappingInfo", "DocVersionMappingInfo", true),
                    new ObjectTypes("DocVersionMove", "DocVersionMove", true),
                    new ObjectTypes("GreenListNames", "GreenListNames", true),
                    new ObjectTypes("DBChangesByRole", "DBChangesByRole", true),
                    new ObjectTypes("OpenId", "OpenId", true),
                    new ObjectTypes("Signup", "Signup", true),
                    new ObjectTypes("DeferredRevenueReminders", "DeferredRevenueReminders", true),
                    new ObjectTypes("Journal", "Journal", true),
                    new ObjectTypes("Revenue", "Revenue", true),
                    new ObjectTypes("BackupStats", "BackupStats", true),
                    new ObjectTypes("AppServerRoles", "AppServerRoles", true),
                    new ObjectTypes("TrackChanges", "TrackChanges", true),
                    new ObjectTypes("TrackChangesReplayOn", "TrackChangesReplayOn", true),
                    new ObjectTypes("SalesForceImport", "SalesForceImport", true),
                    new ObjectTypes("TrackChangesError", "TrackChangesError", true),
                    new ObjectTypes("ApplyChanges", "ApplyChanges", true),
                    new ObjectTypes("ApplyChangesError", "ApplyChangesError", true),
                    new ObjectTypes("SyncControl", "SyncControl", true),
                    new ObjectTypes("TrackActivity", "TrackActivity", true),
                    new ObjectTypes("Entity", "Entity", true),
                    new ObjectTypes("EntityDefinition", "EntityDefinition", true),
                    new ObjectTypes("EntityRelationshipDefinition", "EntityRelationshipDefinition", true),
                    new ObjectTypes("EntityTemplate", "EntityTemplate", true),
                    new ObjectTypes("EntityRelationship", "EntityRelationship", true),
                    new ObjectTypes("EntityStoragePoint", "EntityStoragePoint", true),
                    new ObjectTypes("EntityAliases", "EntityAliases", true),
                    new ObjectTypes("EntityFolderAssociation", "EntityFolderAssociation", true),
                    new ObjectTypes("Container", "Container", true),
                    new ObjectTypes("TrackFiles", "TrackFiles", true),
                    new ObjectTypes("TrackFolders", "TrackFolders", true),
                    new ObjectTypes("TrackStatus", "TrackStatus", true),
                    new ObjectTypes("SearchIndexer", "SearchIndexer", true),
                    new ObjectTypes("ExtractText", "ExtractText", true),
                    new ObjectTypes("StorageTier", "StorageTier", true),
                    new ObjectTypes("WizardStep", "WizardStep", true),
                    new ObjectTypes("Wizard", "Wizard", true),
                    new ObjectTypes("HostingCompany", "HostingCompany", true),
                    new ObjectTypes("Desktop", "Desktop", true),
                    new ObjectTypes("VaultUserRights", "VaultUserRights", true),
                    new ObjectTypes("DVDOrder", "DVDOrder", true),
                    new ObjectTypes("ReferAFriend", "ReferAFriend", true),
                    new ObjectTypes("SmartAdvisor", "SmartAdvisor", true),
                    new ObjectTypes("UserRights", "UserRights", true),
                };

            // Lists AllItems[0] through AllItems[143], which is all 144 entries in the same order;
            // this matches every entry being built as active. The list is written out rather than
            // computed from the active flag, so an entry created with active set to false would
            // have to be left out of this list by hand.
            ActiveItems = new ObjectTypes[]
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
                    AllItems[16],
                    AllItems[17],
                    AllItems[18],
                    AllItems[19],
                    AllItems[20],
                    AllItems[21],
                    AllItems[22],
                    AllItems[23],
                    AllItems[24],
                    AllItems[25],
                    AllItems[26],
                    AllItems[27],
                    AllItems[28],
                    AllItems[29],
                    AllItems[30],
                    AllItems[31],
                    AllItems[32],
                    AllItems[33],
                    AllItems[34],
                    AllItems[35],
                    AllItems[36],
                    AllItems[37],
                    AllItems[38],
                    AllItems[39],
                    AllItems[40],
                    AllItems[41],
                    AllItems[42],
                    AllItems[43],
                    AllItems[44],
                    AllItems[45],
                    AllItems[46],
                    AllItems[47],
                    AllItems[48],
                    AllItems[49],
                    AllItems[50],
                    AllItems[51],
                    AllItems[52],
                    AllItems[53],
                    AllItems[54],
                    AllItems[55],
                    AllItems[56],
                    AllItems[57],
                    AllItems[58],
                    AllItems[59],
                    AllItems[60],
                    AllItems[61],
                    AllItems[62],
                    AllItems[63],
                    AllItems[64],
                    AllItems[65],
                    AllItems[66],
                    AllItems[67],
                    AllItems[68],
                    AllItems[69],
                    AllItems[70],
                    AllItems[71],
                    AllItems[72],
                    AllItems[73],
                    AllItems[74],
                    AllItems[75],
                    AllItems[76],
                    AllItems[77],
                    AllItems[78],
                    AllItems[79],
                    AllItems[80],
                    AllItems[81],
                    AllItems[82],
                    AllItems[83],
                    AllItems[84],
                    AllItems[85],
                    AllItems[86],
                    AllItems[87],
                    AllItems[88],
                    AllItems[89],
                    AllItems[90],
                    AllItems[91],
                    AllItems[92],
                    AllItems[93],
                    AllItems[94],
                    AllItems[95],
                    AllItems[96],
                    AllItems[97],
                    AllItems[98],
                    AllItems[99],
                    AllItems[100],
                    AllItems[101],
                    AllItems[102],
                    AllItems[103],
                    AllItems[104],
                    AllItems[105],
                    AllItems[106],
                    AllItems[107],
                    AllItems[108],
                    AllItems[109],
                    AllItems[110],
                    AllItems[111],
                    AllItems[112],
                    AllItems[113],
                    AllItems[114],
                    AllItems[115],
                    AllItems[116],
                    AllItems[117],
                    AllItems[118],
                    AllItems[119],
                    AllItems[120],
                    AllItems[121],
                    AllItems[122],
                    AllItems[123],
                    AllItems[124],
                    AllItems[125],
                    AllItems[126],
                    AllItems[127],
                    AllItems[128],
                    AllItems[129],
                    AllItems[130],
                    AllItems[131],
                    AllItems[132],
                    AllItems[133],
                    AllItems[134],
                    AllItems[135],
                    AllItems[136],
                    AllItems[137],
                    AllItems[138],
                    AllItems[139],
                    AllItems[140],
                    AllItems[141],
                    AllItems[142],
                    AllItems[143],
                };

            // For values, the indexer assignment lets a later duplicate replace an earlier one.
            // Index 11 (value "GroupMembers", name "GroupMember") is replaced by index 14 (value
            // "GroupMembers", name "GroupMembers"). Index 44 ("ClosedAccount") is replaced by
            // index 45 (value "ClosedAccount", name "ClosedAccountRecord"). For names, Add throws
            // ArgumentException on a repeat, ignoring case, which shows up as the
            // type-initialization failure described above.
            foreach (ObjectTypes i in AllItems)
            {
                // Dups in Value Lookup are ok, since value is not unique
                ValueLookup[i.Value] = i;
                // Dups in Name Lookup are not OK, since name is unique
                NameLookup.Add(i.Name, i);
            }
        }


        /// <summary>
        /// Returns the value string, not the name, so (string)ObjectTypes.DocInfo is "Document". A
        /// null operand throws NullReferenceException, because Value is read without a check.
        /// </summary>
        public static explicit operator string(ObjectTypes type) 
            { return type.Value; }

        /// <summary>
        /// Looks up by value only, ordinal and case-sensitive, through the dictionary indexer. An
        /// unknown or differently cased string throws KeyNotFoundException, and null throws
        /// ArgumentNullException. Because duplicates were overwritten, (ObjectTypes)"GroupMembers"
        /// gives the entry named GroupMembers, never the one named GroupMember, and "ClosedAccount"
        /// gives the one named ClosedAccountRecord.
        /// </summary>
        public static explicit operator ObjectTypes(string type) 
            { return ValueLookup[type]; }


        /// <summary>
        /// Matches names only, ignoring case. TryParse("docinfo") succeeds, while
        /// TryParse("Document") and TryParse("QBT") fail, since those are values rather than names.
        /// On a miss, value is set to null and the result is false; a null text makes the
        /// dictionary throw ArgumentNullException instead.
        /// </summary>
        public static bool TryParse(string text, out ObjectTypes value)
            { return NameLookup.TryGetValue(text, out value); }

        /// <summary>
        /// Strict form of TryParse, using the same name-only, case-insensitive matching, so
        /// "Document" is rejected here even though the explicit cast and FromString accept it.
        /// </summary>
        public static ObjectTypes Parse(string text)
        {
            ObjectTypes type;
            if (!TryParse(text, out type))
            {
                // A miss throws ArgumentException with no message or parameter name, so the
                // exception does not say which text was unrecognized.
                throw new ArgumentException();
            }
            return type;
        }

        /// <summary>
        /// Casting to object forces a plain reference check against null. Writing a == null here
        /// would select this same operator and recurse until the stack overflows. Two nulls are
        /// equal, and null against an instance is not; otherwise the result comes from Equals,
        /// which compares values.
        /// </summary>
        public static bool operator==(ObjectTypes a, ObjectTypes b)
        {
            if ((object)a == null) return (object)b == null;
            // ObjectTypes.GroupMember == ObjectTypes.GroupMembers is true here, since both carry
            // the value "GroupMembers".
            return a.Equals(b);
        }

        /// <summary>
        /// Must stay the exact negation of operator==. It uses the same object casts so that the
        /// null tests do not call this operator again.
        /// </summary>
        public static bool operator!=(ObjectTypes a, ObjectTypes b)
        {
            if ((object)a == null) return !((object)b == null);
            return !a.Equals(b);
        }

        /// <summary>
        /// Equality is decided by Value alone, using string ==, which is ordinal and
        /// case-sensitive. Name and the active flag play no part. Anything that is not an
        /// ObjectTypes, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj) 
            { return obj is ObjectTypes && ((ObjectTypes)obj).Value == Value; }

        /// <summary>
        /// Hashes the same Value that Equals compares, so equal entries hash alike. The two entries
        /// sharing "ClosedAccount" therefore count as one key in a dictionary or set.
        /// </summary>
        public override int GetHashCode() 
            { return Value.GetHashCode(); }


        /// <summary>
        /// Each static property returns the AllItems slot matching its position in the list above.
        /// Each IsX property tests whether this instance's Value equals that slot's Value, not
        /// whether it is the same object.
        /// </summary>
        public static ObjectTypes PendingOrganizationalUnit { get { return AllItems[0]; } }
        public bool IsPendingOrganizationalUnit { get { return Value == AllItems[0].Value; } }

        public static ObjectTypes OrganizationalUnit { get { return AllItems[1]; } }
        public bool IsOrganizationalUnit { get { return Value == AllItems[1].Value; } }

        public static ObjectTypes Affiliate { get { return AllItems[2]; } }
        public bool IsAffiliate { get { return Value == AllItems[2].Value; } }

        public static ObjectTypes EmailTemplateRequest { get { return AllItems[3]; } }
        public bool IsEmailTemplateRequest { get { return Value == AllItems[3].Value; } }

        public static ObjectTypes EmailTemplate { get { return AllItems[4]; } }
        public bool IsEmailTemplate { get { return Value == AllItems[4].Value; } }

        public static ObjectTypes CouponRequest { get { return AllItems[5]; } }
        public bool IsCouponRequest { get { return Value == AllItems[5].Value; } }

        public static ObjectTypes Coupon { get { return AllItems[6]; } }
        public bool IsCoupon { get { return Value == AllItems[6].Value; } }

        public static ObjectTypes ClosedVault { get { return AllItems[7]; } }
        public bool IsClosedVault { get { return Value == AllItems[7].Value; } }

        public static ObjectTypes ClosedVaultRecord { get { return AllItems[8]; } }
        public bool IsClosedVaultRecord { get { return Value == AllItems[8].Value; } }

        public static ObjectTypes MaintenanceWindow { get { return AllItems[9]; } }
        public bool IsMaintenanceWindow { get { return Value == AllItems[9].Value; } }

        public static ObjectTypes BonusPack { get { return AllItems[10]; } }
        public bool IsBonusPack { get { return Value == AllItems[10].Value; } }

        /// <summary>
        /// Returns index 11, whose value "GroupMembers" is shared with index 14. Casting that
        /// string, or passing it to FromString, yields the GroupMembers entry instead of this one;
        /// only Parse, TryParse or FromString with the name "GroupMember" reach this entry by text.
        /// </summary>
        public static ObjectTypes GroupMember { get { return AllItems[11]; } }
        /// <summary>
        /// True on both the GroupMember and GroupMembers instances, because the check compares
        /// values and the two share one.
        /// </summary>
        public bool IsGroupMember { get { return Value == AllItems[11].Value; } }

        public static ObjectTypes User { get { return AllItems[12]; } }
        public bool IsUser { get { return Value == AllItems[12].Value; } }

        public static ObjectTypes Group { get { return AllItems[13]; } }
        public bool IsGroup { get { return Value == AllItems[13].Value; } }

        /// <summary>
        /// IsGroupMembers on the next line is likewise true for the GroupMember instance, and this
        /// property's entry is the one the value table holds for "GroupMembers".
        /// </summary>
        public static ObjectTypes GroupMembers { get { return AllItems[14]; } }
        public bool IsGroupMembers { get { return Value == AllItems[14].Value; } }

        public static ObjectTypes Vault { get { return AllItems[15]; } }
        public bool IsVault { get { return Value == AllItems[15].Value; } }

        public static ObjectTypes Folder { get { return AllItems[16]; } }
        public bool IsFolder { get { return Value == AllItems[16].Value; } }

        public static ObjectTypes AppContext { get { return AllItems[17]; } }
        public bool IsAppContext { get { return Value == AllItems[17].Value; } }

        /// <summary>
        /// The property takes the entry's name, DocInfo, while its Value and ToString give
        /// "Document". The string cast needs "Document", Parse needs "DocInfo", and FromString
        /// accepts either.
        /// </summary>
        public static ObjectTypes DocInfo { get { return AllItems[18]; } }
        public bool IsDocInfo { get { return Value == AllItems[18].Value; } }

        /// <summary>
        /// This entry's value is "DocumentUpload", so the string cast needs that exact spelling,
        /// while Parse and TryParse need "DocUpload" in any case.
        /// </summary>
        public static ObjectTypes DocUpload { get { return AllItems[19]; } }
        public bool IsDocUpload { get { return Value == AllItems[19].Value; } }

        /// <summary>
        /// This entry's value is "RootObject" and its name is "Root", so ToString prints
        /// "RootObject", while Parse accepts "root".
        /// </summary>
        public static ObjectTypes Root { get { return AllItems[20]; } }
        public bool IsRoot { get { return Value == AllItems[20].Value; } }

        public static ObjectTypes MyFolders { get { return AllItems[21]; } }
        public bool IsMyFolders { get { return Value == AllItems[21].Value; } }

        public static ObjectTypes MyFoldersRoot { get { return AllItems[22]; } }
        public bool IsMyFoldersRoot { get { return Value == AllItems[22].Value; } }

        public static ObjectTypes BillingPlan { get { return AllItems[23]; } }
        public bool IsBillingPlan { get { return Value == AllItems[23].Value; } }

        public static ObjectTypes CardOnFile { get { return AllItems[24]; } }
        public bool IsCardOnFile { get { return Value == AllItems[24].Value; } }

        public static ObjectTypes FolderSummary { get { return AllItems[25]; } }
        public bool IsFolderSummary { get { return Value == AllItems[25].Value; } }

        public static ObjectTypes VaultAccess { get { return AllItems[26]; } }
        public bool IsVaultAccess { get { return Value == AllItems[26].Value; } }

        public static ObjectTypes VaultMembers { get { return AllItems[27]; } }
        public bool IsVaultMembers { get { return Value == AllItems[27].Value; } }

        public static ObjectTypes VaultSingleAccess { get { return AllItems[28]; } }
        public bool IsVaultSingleAccess { get { return Value == AllItems[28].Value; } }

        public static ObjectTypes VaultStructure { get { return AllItems[29]; } }
        public bool IsVaultStructure { get { return Value == AllItems[29].Value; } }

        public static ObjectTypes StickyNote { get { return AllItems[30]; } }
        public bool IsStickyNote { get { return Value == AllItems[30].Value; } }

        /// <summary>
        /// ToString and the string cast give "QBT", while Parse and TryParse need the full property
        /// name. FromString accepts both, since it tries values before names.
        /// </summary>
        public static ObjectTypes QuickBooksTransactionStickyNoteId { get { return AllItems[31]; } }
        public bool IsQuickBooksTransactionStickyNoteId { get { return Value == AllItems[31].Value; } }

        public static ObjectTypes PendingVault { get { return AllItems[32]; } }
        public bool IsPendingVault { get { return Value == AllItems[32].Value; } }

        public static ObjectTypes SearchIndex { get { return AllItems[33]; } }
        public bool IsSearchIndex { get { return Value == AllItems[33].Value; } }

        public static ObjectTypes BillingHistory { get { return AllItems[34]; } }
        public bool IsBillingHistory { get { return Value == AllItems[34].Value; } }

        public static ObjectTypes ReferralType { get { return AllItems[35]; } }
        public bool IsReferralType { get { return Value == AllItems[35].Value; } }

        public static ObjectTypes Address { get { return AllItems[36]; } }
        public bool IsAddress { get { return Value == AllItems[36].Value; } }

        public static ObjectTypes WorkflowTask { get { return AllItems[37]; } }
        public bool IsWorkflowTask { get { return Value == AllItems[37].Value; } }

        public static ObjectTypes ClientNotification { get { return AllItems[38]; } }
        public bool IsClientNotification { get { return Value == AllItems[38].Value; } }

        public static ObjectTypes EnabledWorkflowTask { get { return AllItems[39]; } }
        public bool IsEnabledWorkflowTask { get { return Value == AllItems[39].Value; } }

        public static ObjectTypes AccountMembers { get { return AllItems[40]; } }
        public bool IsAccountMembers { get { return Value == AllItems[40].Value; } }

        public static ObjectTypes PendingAffiliate { get { return AllItems[41]; } }
        public bool IsPendingAffiliate { get { return Value == AllItems[41].Value; } }

        public static ObjectTypes AffiliateCode { get { return AllItems[42]; } }
        public bool IsAffiliateCode { get { return Value == AllItems[42].Value; } }

        public static ObjectTypes AffiliateReferral { get { return AllItems[43]; } }
        public bool IsAffiliateReferral { get { return Value == AllItems[43].Value; } }

        /// <summary>
        /// Shares its value with ClosedAccountRecord, so the two are equal under ==, Equals and
        /// GetHashCode, and IsClosedAccount is true for both. Passing "ClosedAccount" to FromString
        /// returns the ClosedAccountRecord entry, because the value table is checked first.
        /// </summary>
        public static ObjectTypes ClosedAccount { get { return AllItems[44]; } }
        public bool IsClosedAccount { get { return Value == AllItems[44].Value; } }

        /// <summary>
        /// (ObjectTypes)"ClosedAccount" returns this entry, not index 44, because index 45 was
        /// indexed last. Parse("ClosedAccountRecord") also reaches it by name.
        /// </summary>
        public static ObjectTypes ClosedAccountRecord { get { return AllItems[45]; } }
        public bool IsClosedAccountRecord { get { return Value == AllItems[45].Value; } }

        public static ObjectTypes Company { get { return AllItems[46]; } }
        public bool IsCompany { get { return Value == AllItems[46].Value; } }

        public static ObjectTypes PendingRoot { get { return AllItems[47]; } }
        public bool IsPendingRoot { get { return Value == AllItems[47].Value; } }

        public static ObjectTypes AdminRoot { get { return AllItems[48]; } }
        public bool IsAdminRoot { get { return Value == AllItems[48].Value; } }

        public static ObjectTypes PendingAddress { get { return AllItems[49]; } }
        public bool IsPendingAddress { get { return Value == AllItems[49].Value; } }

        public static ObjectTypes PendingCardOnFile { get { return AllItems[50]; } }
        public bool IsPendingCardOnFile { get { return Value == AllItems[50].Value; } }

        public static ObjectTypes BackupSet { get { return AllItems[51]; } }
        public bool IsBackupSet { get { return Value == AllItems[51].Value; } }

        public static ObjectTypes BackupMedia { get { return AllItems[52]; } }
        public bool IsBackupMedia { get { return Value == AllItems[52].Value; } }

        public static ObjectTypes ClosedOrganizationalUnit { get { return AllItems[53]; } }
        public bool IsClosedOrganizationalUnit { get { return Value == AllItems[53].Value; } }

        public static ObjectTypes StringConstants { get { return AllItems[54]; } }
        public bool IsStringConstants { get { return Value == AllItems[54].Value; } }

        public static ObjectTypes UploadStatus { get { return AllItems[55]; } }
        public bool IsUploadStatus { get { return Value == AllItems[55].Value; } }

        public static ObjectTypes Marketplace { get { return AllItems[56]; } }
        public bool IsMarketplace { get { return Value == AllItems[56].Value; } }

        public static ObjectTypes DocVersion { get { return AllItems[57]; } }
        public bool IsDocVersion { get { return Value == AllItems[57].Value; } }

        /// <summary>
        /// This is a real instance whose value is "NULL", not a null reference. operator== against
        /// null returns false for it, so IsNullObject is the way to test for it.
        /// </summary>
        public static ObjectTypes NullObject { get { return AllItems[58]; } }
        public bool IsNullObject { get { return Value == AllItems[58].Value; } }

        /// <summary>
        /// From this index to the end, every entry uses the same string for value and name. For
        /// these entries the string cast, Parse, TryParse and FromString all accept the property
        /// name; only the cast requires exact case.
        /// </summary>
        public static ObjectTypes Credit { get { return AllItems[59]; } }
        public bool IsCredit { get { return Value == AllItems[59].Value; } }

        public static ObjectTypes CreditRequest { get { return AllItems[60]; } }
        public bool IsCreditRequest { get { return Value == AllItems[60].Value; } }

        public static ObjectTypes SupportTicket { get { return AllItems[61]; } }
        public bool IsSupportTicket { get { return Value == AllItems[61].Value; } }

        public static ObjectTypes AllCoupons { get { return AllItems[62]; } }
        public bool IsAllCoupons { get { return Value == AllItems[62].Value; } }

        public static ObjectTypes SQLStatus { get { return AllItems[63]; } }
        public bool IsSQLStatus { get { return Value == AllItems[63].Value; } }

        public static ObjectTypes AffiliateDetail { get { return AllItems[64]; } }
        public bool IsAffiliateDetail { get { return Value == AllItems[64].Value; } }

        public static ObjectTypes AffiliateSummary { get { return AllItems[65]; } }
        public bool IsAffiliateSummary { get { return Value == AllItems[65].Value; } }

        public static ObjectTypes AffiliateCodeClicks { get { return AllItems[66]; } }
        public bool IsAffiliateCodeClicks { get { return Value == AllItems[66].Value; } }

        public static ObjectTypes UserEvent { get { return AllItems[67]; } }
        public bool IsUserEvent { get { return Value == AllItems[67].Value; } }

        public static ObjectTypes OrganizationalUnitEvent { get { return AllItems[68]; } }
        public bool IsOrganizationalUnitEvent { get { return Value == AllItems[68].Value; } }

        public static ObjectTypes GreenList { get { return AllItems[69]; } }
        public bool IsGreenList { get { return Value == AllItems[69].Value; } }

        public static ObjectTypes CustomStyleSettings { get { return AllItems[70]; } }
        public bool IsCustomStyleSettings { get { return Value == AllItems[70].Value; } }

        public static ObjectTypes Subdomains { get { return AllItems[71]; } }
        public bool IsSubdomains { get { return Value == AllItems[71].Value; } }

        public static ObjectTypes Reports { get { return AllItems[72]; } }
        public bool IsReports { get { return Value == AllItems[72].Value; } }

        public static ObjectTypes AppRoot { get { return AllItems[73]; } }
        public bool IsAppRoot { get { return Value == AllItems[73].Value; } }

        public static ObjectTypes AppType { get { return AllItems[74]; } }
        public bool IsAppType { get { return Value == AllItems[74].Value; } }

        public static ObjectTypes Nonce { get { return AllItems[75]; } }
        public bool IsNonce { get { return Value == AllItems[75].Value; } }

        public static ObjectTypes ClientId { get { return AllItems[76]; } }
        public bool IsClientId { get { return Value == AllItems[76].Value; } }

        public static ObjectTypes TokenKeys { get { return AllItems[77]; } }
        public bool IsTokenKeys { get { return Value == AllItems[77].Value; } }

        public static ObjectTypes AllowedDomains { get { return AllItems[78]; } }
        public bool IsAllowedDomains { get { return Value == AllItems[78].Value; } }

        public static ObjectTypes ActivityLogEvent { get { return AllItems[79]; } }
        public bool IsActivityLogEvent { get { return Value == AllItems[79].Value; } }

        public static ObjectTypes EventNotificationPreferences { get { return AllItems[80]; } }
        public bool IsEventNotificationPreferences { get { return Value == AllItems[80].Value; } }

        public static ObjectTypes UserEventNotificationSetting { get { return AllItems[81]; } }
        public bool IsUserEventNotificationSetting { get { return Value == AllItems[81].Value; } }

        public static ObjectTypes EventNotificationLog { get { return AllItems[82]; } }
        public bool IsEventNotificationLog { get { return Value == AllItems[82].Value; } }

        public static ObjectTypes DBChanges { get { return AllItems[83]; } }
        public bool IsDBChanges { get { return Value == AllItems[83].Value; } }

        public static ObjectTypes Delegations { get { return AllItems[84]; } }
        public bool IsDelegations { get { return Value == AllItems[84].Value; } }

        public static ObjectTypes ApplicationSuggestion { get { return AllItems[85]; } }
        public bool IsApplicationSuggestion { get { return Value == AllItems[85].Value; } }

        public static ObjectTypes TmpLogo { get { return AllItems[86]; } }
        public bool IsTmpLogo { get { return Value == AllItems[86].Value; } }

        public static ObjectTypes AppAlias { get { return AllItems[87]; } }
        public bool IsAppAlias { get { return Value == AllItems[87].Value; } }

        public static ObjectTypes RecordMapping { get { return AllItems[88]; } }
        public bool IsRecordMapping { get { return Value == AllItems[88].Value; } }

        public static ObjectTypes AppAliasType { get { return AllItems[89]; } }
        public bool IsAppAliasType { get { return Value == AllItems[89].Value; } }

        public static ObjectTypes OAuthToken { get { return AllItems[90]; } }
        public bool IsOAuthToken { get { return Value == AllItems[90].Value; } }

        public static ObjectTypes OAuthEndpoint { get { return AllItems[91]; } }
        public bool IsOAuthEndpoint { get { return Value == AllItems[91].Value; } }

        public static ObjectTypes DeletedFolder { get { return AllItems[92]; } }
        public bool IsDeletedFolder { get { return Value == AllItems[92].Value; } }

        public static ObjectTypes DeletedDocInfo { get { return AllItems[93]; } }
        public bool IsDeletedDocInfo { get { return Value == AllItems[93].Value; } }

        public static ObjectTypes FolderRestore { get { return AllItems[94]; } }
        public bool IsFolderRestore { get { return Value == AllItems[94].Value; } }

        public static ObjectTypes DocInfoRestore { get { return AllItems[95]; } }
        public bool IsDocInfoRestore { get { return Value == AllItems[95].Value; } }

        public static ObjectTypes DeletedFolderInfo { get { return AllItems[96]; } }
        public bool IsDeletedFolderInfo { get { return Value == AllItems[96].Value; } }

        public static ObjectTypes DeletedDocInfoInfo { get { return AllItems[97]; } }
        public bool IsDeletedDocInfoInfo { get { return Value == AllItems[97].Value; } }

        public static ObjectTypes PermDeletedDoc { get { return AllItems[98]; } }
        public bool IsPermDeletedDoc { get { return Value == AllItems[98].Value; } }

        public static ObjectTypes PermDeletedFolder { get { return AllItems[99]; } }
        public bool IsPermDeletedFolder { get { return Value == AllItems[99].Value; } }

        /// <summary>
        /// These entries follow the same pattern. Each IsX is true only for its own entry, because
        /// no other entry shares its value.
        /// </summary>
        public static ObjectTypes DocVersionMapping { get { return AllItems[100]; } }
        public bool IsDocVersionMapping { get { return Value == AllItems[100].Value; } }

        public static ObjectTypes DocVersionMappingInfo { get { return AllItems[101]; } }
        public bool IsDocVersionMappingInfo { get { return Value == AllItems[101].Value; } }

        public static ObjectTypes DocVersionMove { get { return AllItems[102]; } }
        public bool IsDocVersionMove { get { return Value == AllItems[102].Value; } }

        public static ObjectTypes GreenListNames { get { return AllItems[103]; } }
        public bool IsGreenListNames { get { return Value == AllItems[103].Value; } }

        public static ObjectTypes DBChangesByRole { get { return AllItems[104]; } }
        public bool IsDBChangesByRole { get { return Value == AllItems[104].Value; } }

        public static ObjectTypes OpenId { get { return AllItems[105]; } }
        public bool IsOpenId { get { return Value == AllItems[105].Value; } }

        public static ObjectTypes Signup { get { return AllItems[106]; } }
        public bool IsSignup { get { return Value == AllItems[106].Value; } }

        public static ObjectTypes DeferredRevenueReminders { get { return AllItems[107]; } }
        public bool IsDeferredRevenueReminders { get { return Value == AllItems[107].Value; } }

        public static ObjectTypes Journal { get { return AllItems[108]; } }
        public bool IsJournal { get { return Value == AllItems[108].Value; } }

        public static ObjectTypes Revenue { get { return AllItems[109]; } }
        public bool IsRevenue { get { return Value == AllItems[109].Value; } }

        public static ObjectTypes BackupStats { get { return AllItems[110]; } }
        public bool IsBackupStats { get { return Value == AllItems[110].Value; } }

        public static ObjectTypes AppServerRoles { get { return AllItems[111]; } }
        public bool IsAppServerRoles { get { return Value == AllItems[111].Value; } }

        public static ObjectTypes TrackChanges { get { return AllItems[112]; } }
        public bool IsTrackChanges { get { return Value == AllItems[112].Value; } }

        public static ObjectTypes TrackChangesReplayOn { get { return AllItems[113]; } }
        public bool IsTrackChangesReplayOn { get { return Value == AllItems[113].Value; } }

        public static ObjectTypes SalesForceImport { get { return AllItems[114]; } }
        public bool IsSalesForceImport { get { return Value == AllItems[114].Value; } }

        public static ObjectTypes TrackChangesError { get { return AllItems[115]; } }
        public bool IsTrackChangesError { get { return Value == AllItems[115].Value; } }

        public static ObjectTypes ApplyChanges { get { return AllItems[116]; } }
        public bool IsApplyChanges { get { return Value == AllItems[116].Value; } }

        public static ObjectTypes ApplyChangesError { get { return AllItems[117]; } }
        public bool IsApplyChangesError { get { return Value == AllItems[117].Value; } }

        public static ObjectTypes SyncControl { get { return AllItems[118]; } }
        public bool IsSyncControl { get { return Value == AllItems[118].Value; } }

        public static ObjectTypes TrackActivity { get { return AllItems[119]; } }
        public bool IsTrackActivity { get { return Value == AllItems[119].Value; } }

        /// <summary>
        /// Entries from index 120 onward still depend on their positions: removing any earlier
        /// entry would make these properties return the wrong items.
        /// </summary>
        public static ObjectTypes Entity { get { return AllItems[120]; } }
        public bool IsEntity { get { return Value == AllItems[120].Value; } }

        public static ObjectTypes EntityDefinition { get { return AllItems[121]; } }
        public bool IsEntityDefinition { get { return Value == AllItems[121].Value; } }

        public static ObjectTypes EntityRelationshipDefinition { get { return AllItems[122]; } }
        public bool IsEntityRelationshipDefinition { get { return Value == AllItems[122].Value; } }

        public static ObjectTypes EntityTemplate { get { return AllItems[123]; } }
        public bool IsEntityTemplate { get { return Value == AllItems[123].Value; } }

        public static ObjectTypes EntityRelationship { get { return AllItems[124]; } }
        public bool IsEntityRelationship { get { return Value == AllItems[124].Value; } }

        public static ObjectTypes EntityStoragePoint { get { return AllItems[125]; } }
        public bool IsEntityStoragePoint { get { return Value == AllItems[125].Value; } }

        public static ObjectTypes EntityAliases { get { return AllItems[126]; } }
        public bool IsEntityAliases { get { return Value == AllItems[126].Value; } }

        public static ObjectTypes EntityFolderAssociation { get { return AllItems[127]; } }
        public bool IsEntityFolderAssociation { get { return Value == AllItems[127].Value; } }

        public static ObjectTypes Container { get { return AllItems[128]; } }
        public bool IsContainer { get { return Value == AllItems[128].Value; } }

        public static ObjectTypes TrackFiles { get { return AllItems[129]; } }
        public bool IsTrackFiles { get { return Value == AllItems[129].Value; } }

        public static ObjectTypes TrackFolders { get { return AllItems[130]; } }
        public bool IsTrackFolders { get { return Value == AllItems[130].Value; } }

        public static ObjectTypes TrackStatus { get { return AllItems[131]; } }
        public bool IsTrackStatus { get { return Value == AllItems[131].Value; } }

        public static ObjectTypes SearchIndexer { get { return AllItems[132]; } }
        public bool IsSearchIndexer { get { return Value == AllItems[132].Value; } }

        public static ObjectTypes ExtractText { get { return AllItems[133]; } }
        public bool IsExtractText { get { return Value == AllItems[133].Value; } }

        public static ObjectTypes StorageTier { get { return AllItems[134]; } }
        public bool IsStorageTier { get { return Value == AllItems[134].Value; } }

        public static ObjectTypes WizardStep { get { return AllItems[135]; } }
        public bool IsWizardStep { get { return Value == AllItems[135].Value; } }

        public static ObjectTypes Wizard { get { return AllItems[136]; } }
        public bool IsWizard { get { return Value == AllItems[136].Value; } }

        public static ObjectTypes HostingCompany { get { return AllItems[137]; } }
        public bool IsHostingCompany { get { return Value == AllItems[137].Value; } }

        public static ObjectTypes Desktop { get { return AllItems[138]; } }
        public bool IsDesktop { get { return Value == AllItems[138].Value; } }

        public static ObjectTypes VaultUserRights { get { return AllItems[139]; } }
        public bool IsVaultUserRights { get { return Value == AllItems[139].Value; } }

        public static ObjectTypes DVDOrder { get { return AllItems[140]; } }
        public bool IsDVDOrder { get { return Value == AllItems[140].Value; } }

        public static ObjectTypes ReferAFriend { get { return AllItems[141]; } }
        public bool IsReferAFriend { get { return Value == AllItems[141].Value; } }

        public static ObjectTypes SmartAdvisor { get { return AllItems[142]; } }
        public bool IsSmartAdvisor { get { return Value == AllItems[142].Value; } }

        /// <summary>
        /// Index 143 is the last slot. An entry appended to AllItems takes index 144; it needs its
        /// own property pair and must be added to ActiveItems if it should be listed there.
        /// </summary>
        public static ObjectTypes UserRights { get { return AllItems[143]; } }
        public bool IsUserRights { get { return Value == AllItems[143].Value; } }

        /// <summary>
        /// Returns Value, so printing an entry shows its value string, for example "NULL" for
        /// NullObject and "QBT" for QuickBooksTransactionStickyNoteId. Feeding that text back
        /// through the explicit cast or FromString finds the entry again, except for the shared
        /// values: GroupMember prints "GroupMembers", which resolves to the GroupMembers entry.
        /// </summary>
        public override string ToString() { return Value; }

        /// <summary>
        /// Accepts either kind of string: the value table is tried first with exact case, then the
        /// name table ignoring case. "Document" hits the value table and "docinfo" falls through to
        /// the name table, and both give the DocInfo entry. "GroupMember" misses as a value but
        /// matches as a name, giving index 11, while "GroupMembers" matches as a value and gives
        /// index 14.
        /// </summary>
        public static IObjectType FromString(string name)
        {
            ObjectTypes type;
            // The order of the two lookups decides the result: "ClosedAccount" matches the value
            // table first and returns index 45, although the name table alone would return index
            // 44. A null name makes ValueLookup.TryGetValue throw ArgumentNullException before the
            // name table is tried.
            if (ValueLookup.TryGetValue(name, out type) ||
                NameLookup.TryGetValue(name, out type))
            {
                return type;
            }
            else
            {
                // Unknown text throws ApplicationException with the text in its message. Parse
                // throws ArgumentException and the explicit cast throws KeyNotFoundException for
                // the same input, so callers catching failures must match the method they call.
                throw new ApplicationException(string.Format("Unknown type {0}.", name));
            }
        }

        /// <summary>
        /// Lets an IObjectType held through the interface be compared with an ObjectTypes without a
        /// cast. A null a equals only a null b. Otherwise a's own Equals decides: when a is an
        /// ObjectTypes the comparison is by value, and for any other implementation the result
        /// depends on that type's Equals.
        /// </summary>
        public static bool operator==(IObjectType a, ObjectTypes b)
        {
            if (a == null) return (object)b == null;
            return a.Equals(b);
        }

        /// <summary>
        /// Negation of the operator above, with the same null handling, so the pair must change
        /// together.
        /// </summary>
        public static bool operator!=(IObjectType a, ObjectTypes b)
        {
            if (a == null) return !((object)b == null);
            return !a.Equals(b);
        }

        /// <summary>
        /// Operands reversed: here ObjectTypes.Equals decides, so b matches only when it is an
        /// ObjectTypes with the same value. Any other IObjectType implementation is unequal.
        /// </summary>
        public static bool operator==(ObjectTypes a, IObjectType b)
        {
            // The cast on a keeps this type's own operators out of the null test, so the check
            // does not call itself.
            if ((object)a == null) return b == null;
            return a.Equals(b);
        }

        /// <summary>
        /// Negation of the operator above, with the same null handling and the same
        /// ObjectTypes.Equals call.
        /// </summary>
        public static bool operator!=(ObjectTypes a, IObjectType b)
        {
            if ((object)a == null) return !(b == null);
            return !a.Equals(b);
        }
    }
}
