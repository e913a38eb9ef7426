/*
 * Enumerates the kinds of activity-log events as 37 singleton instances, each pairing a stored
 * number with a human-readable name. The static constructor builds AllItems, copies every item
 * into ActiveItems, and indexes each one by number and by case-insensitive name. The named static
 * properties hand out entries by array position, and the explicit casts convert to and from the
 * number. Parse/TryParse resolve the display name, and equality and hashing use only the number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelvaVio.Core.Utils;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
  [Serializable]
  public sealed class ActivityLogEventType : PelvaVio.Core.EnumeratedValue
  {
    /// <summary>
    /// A dictionary rather than an array because the numbers come in gapped blocks (0–7, 10–16,
    /// 20–24, 30–36, 40–41, 50–57); after the first block, array position and number differ, e.g.
    /// AllItems[8] holds 10.
    /// </summary>
    private static readonly Dictionary<int, ActivityLogEventType> ValueLookup = new Dictionary<int, ActivityLogEventType>();
    /// <summary>
    /// Names are display text with spaces, so TryParse with "download file" succeeds while
    /// "DownloadFile" does not; OrdinalIgnoreCase only folds letter case.
    /// </summary>
    private static readonly Dictionary<string, ActivityLogEventType> NameLookup = new Dictionary<string, ActivityLogEventType>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Assigned in the static constructor, after the field initializers above have created both
    /// lookups; its order fixes what each named property returns.
    /// </summary>
    public static readonly ActivityLogEventType[] AllItems = null;

    /// <summary>
    /// All 37 items are built active, so this lists every index from 0 to 36; adding an item to
    /// AllItems does not add it here.
    /// </summary>
    public static readonly ActivityLogEventType[] ActiveItems = null;

    private ActivityLogEventType(int value, string name, bool active) : base(value, name, active) { }

    static ActivityLogEventType()
    {
      // New entries belong at the end, because the named properties below address items by
      // position; inserting one in the middle would shift every later property onto the wrong
      // event.
      AllItems = new ActivityLogEventType[]
      {
        new ActivityLogEventType(0, @"Download File", true),
        new ActivityLogEventType(1, @"Create File", true),
        new ActivityLogEventType(2, @"Modify File Contents", true),
        new ActivityLogEventType(3, @"Edit File", true),
        new ActivityLogEventType(4, @"Move File From", true),
        new ActivityLogEventType(5, @"Move File To", true),
        new ActivityLogEventType(6, @"Rename File", true),
        new ActivityLogEventType(7, @"Delete File", true),
        new ActivityLogEventType(10, @"Create Folder", true),
        new ActivityLogEventType(11, @"Delete Folder", true),
        new ActivityLogEventType(12, @"Move Folder From", true),
        new ActivityLogEventType(13, @"Move Folder To", true),
        new ActivityLogEventType(14, @"Edit Folder", true),
        new ActivityLogEventType(15, @"Edit Folder Permissions", true),
        new ActivityLogEventType(16, @"Rename Folder", true),
        new ActivityLogEventType(20, @"Create Vault", true),
        new ActivityLogEventType(21, @"Close Vault", true),
        new ActivityLogEventType(22, @"Open Vault", true),
        new ActivityLogEventType(23, @"Edit Vault", true),
        new ActivityLogEventType(24, @"Rename Vault", true),
        new ActivityLogEventType(30, @"Provision Application", true),
        new ActivityLogEventType(31, @"Delete Application", true),
        new ActivityLogEventType(32, @"Move Application From", true),
        new ActivityLogEventType(33, @"Move Application To", true),
        new ActivityLogEventType(34, @"Edit Application Permissions", true),
        new ActivityLogEventType(35, @"Edit Application", true),
        new ActivityLogEventType(36, @"Rename Application", true),
        new ActivityLogEventType(40, @"Add Member to Group", true),
        new ActivityLogEventType(41, @"Remove Member from Group", true),
        new ActivityLogEventType(50, @"Create Note", true),
        new ActivityLogEventType(51, @"Edit Note", true),
        new ActivityLogEventType(52, @"Delete Note", true),
        new ActivityLogEventType(53, @"Restore Folder", true),
        new ActivityLogEventType(54, @"Restore File", true),
        new ActivityLogEventType(55, @"Download File Version", true),
        new ActivityLogEventType(56, @"Permanently Delete Folder", true),
        new ActivityLogEventType(57, @"Permanently Delete File", true),
      };

      ActiveItems = new ActivityLogEventType[]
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
      };

      // Runs after both arrays are built so that every item in AllItems, active or not, is
      // reachable through the casts and Parse.
      foreach (var value in AllItems)
      {
        // Indexer assignment: a duplicate number replaces the earlier item without error.
        ValueLookup[value.Value] = value;
        // Add throws on a duplicate name, compared without case, and that exception surfaces as a
        // TypeInitializationException on first use of the type.
        NameLookup.Add(value.Name, value);
      }
    }

    /// <summary>
    /// Each static property returns AllItems at a fixed position, and its Is companion compares
    /// this instance's Value with that item's, so an instance with Value 13 reports IsMoveFolderTo.
    /// </summary>
    public static ActivityLogEventType DownloadFile { get { return AllItems[0]; }}
    public bool IsDownloadFile { get { return Value == AllItems[0].Value; }}
    public static ActivityLogEventType CreateFile { get { return AllItems[1]; }}
    public bool IsCreateFile { get { return Value == AllItems[1].Value; }}
    public static ActivityLogEventType ModifyFileContents { get { return AllItems[2]; }}
    public bool IsModifyFileContents { get { return Value == AllItems[2].Value; }}
    public static ActivityLogEventType EditFile { get { return AllItems[3]; }}
    public bool IsEditFile { get { return Value == AllItems[3].Value; }}
    public static ActivityLogEventType MoveFileFrom { get { return AllItems[4]; }}
    public bool IsMoveFileFrom { get { return Value == AllItems[4].Value; }}
    public static ActivityLogEventType MoveFileTo { get { return AllItems[5]; }}
    public bool IsMoveFileTo { get { return Value == AllItems[5].Value; }}
    public static ActivityLogEventType RenameFile { get { return AllItems[6]; }}
    public bool IsRenameFile { get { return Value == AllItems[6].Value; }}
    public static ActivityLogEventType DeleteFile { get { return AllItems[7]; }}
    public bool IsDeleteFile { get { return Value == AllItems[7].Value; }}
    public static ActivityLogEventType CreateFolder { get { return AllItems[8]; }}
    public bool IsCreateFolder { get { return Value == AllItems[8].Value; }}
    public static ActivityLogEventType DeleteFolder { get { return AllItems[9]; }}
    public bool IsDeleteFolder { get { return Value == AllItems[9].Value; }}
    public static ActivityLogEventType MoveFolderFrom { get { return AllItems[10]; }}
    public bool IsMoveFolderFrom { get { return Value == AllItems[10].Value; }}
    public static ActivityLogEventType MoveFolderTo { get { return AllItems[11]; }}
    public bool IsMoveFolderTo { get { return Value == AllItems[11].Value; }}
    public static ActivityLogEventType EditFolder { get { return AllItems[12]; }}
    public bool IsEditFolder { get { return Value == AllItems[12].Value; }}
    /// <summary>
    /// Property names do not always match display names: this item resolves from the text "Edit
    /// Folder Permissions" and has value 15.
    /// </summary>
    public static ActivityLogEventType EditFolderAcl { get { return AllItems[13]; }}
    public bool IsEditFolderAcl { get { return Value == AllItems[13].Value; }}
    public static ActivityLogEventType RenameFolder { get { return AllItems[14]; }}
    public bool IsRenameFolder { get { return Value == AllItems[14].Value; }}
    public static ActivityLogEventType CreateVault { get { return AllItems[15]; }}
    public bool IsCreateVault { get { return Value == AllItems[15].Value; }}
    public static ActivityLogEventType CloseVault { get { return AllItems[16]; }}
    public bool IsCloseVault { get { return Value == AllItems[16].Value; }}
    public static ActivityLogEventType OpenVault { get { return AllItems[17]; }}
    public bool IsOpenVault { get { return Value == AllItems[17].Value; }}
    public static ActivityLogEventType EditVault { get { return AllItems[18]; }}
    public bool IsEditVault { get { return Value == AllItems[18].Value; }}
    public static ActivityLogEventType RenameVault { get { return AllItems[19]; }}
    public bool IsRenameVault { get { return Value == AllItems[19].Value; }}
    /// <summary>
    /// The application properties carry "Instance" in their names, but parsing needs the shorter
    /// display text such as "Provision Application" (value 30).
    /// </summary>
    public static ActivityLogEventType ProvisionApplicationInstance { get { return AllItems[20]; }}
    public bool IsProvisionApplicationInstance { get { return Value == AllItems[20].Value; }}
    public static ActivityLogEventType DeleteApplicationInstance { get { return AllItems[21]; }}
    public bool IsDeleteApplicationInstance { get { return Value == AllItems[21].Value; }}
    public static ActivityLogEventType MoveApplicationInstanceFrom { get { return AllItems[22]; }}
    public bool IsMoveApplicationInstanceFrom { get { return Value == AllItems[22].Value; }}
    public static ActivityLogEventType MoveApplicationInstanceTo { get { return AllItems[23]; }}
    public bool IsMoveApplicationInstanceTo { get { return Value == AllItems[23].Value; }}
    public static ActivityLogEventType EditApplicationInstanceAcl { get { return AllItems[24]; }}
    public bool IsEditApplicationInstanceAcl { get { return Value == AllItems[24].Value; }}
    public static ActivityLogEventType EditApplicationInstance { get { return AllItems[25]; }}
    public bool IsEditApplicationInstance { get { return Value == AllItems[25].Value; }}
    public static ActivityLogEventType RenameApplicationInstance { get { return AllItems[26]; }}
    public bool IsRenameApplicationInstance { get { return Value == AllItems[26].Value; }}
    /// <summary>
    /// These two parse from "Add Member to Group" (40) and "Remove Member from Group" (41).
    /// </summary>
    public static ActivityLogEventType AddToGroup { get { return AllItems[27]; }}
    public bool IsAddToGroup { get { return Value == AllItems[27].Value; }}
    public static ActivityLogEventType RemoveFromGroup { get { return AllItems[28]; }}
    public bool IsRemoveFromGroup { get { return Value == AllItems[28].Value; }}
    public static ActivityLogEventType CreateNote { get { return AllItems[29]; }}
    public bool IsCreateNote { get { return Value == AllItems[29].Value; }}
    public static ActivityLogEventType EditNote { get { return AllItems[30]; }}
    public bool IsEditNote { get { return Value == AllItems[30].Value; }}
    public static ActivityLogEventType DeleteNote { get { return AllItems[31]; }}
    public bool IsDeleteNote { get { return Value == AllItems[31].Value; }}
    /// <summary>
    /// The restore entries continue the 50s block after the note events: RestoreFolder is 53 and
    /// RestoreFile is 54.
    /// </summary>
    public static ActivityLogEventType RestoreFolder { get { return AllItems[32]; }}
    public bool IsRestoreFolder { get { return Value == AllItems[32].Value; }}
    public static ActivityLogEventType RestoreFile { get { return AllItems[33]; }}
    public bool IsRestoreFile { get { return Value == AllItems[33].Value; }}
    public static ActivityLogEventType DownloadFileVersion { get { return AllItems[34]; }}
    public bool IsDownloadFileVersion { get { return Value == AllItems[34].Value; }}
    public static ActivityLogEventType PermanentlyDeleteFolder { get { return AllItems[35]; }}
    public bool IsPermanentlyDeleteFolder { get { return Value == AllItems[35].Value; }}
    public static ActivityLogEventType PermanentlyDeleteFile { get { return AllItems[36]; }}
    public bool IsPermanentlyDeleteFile { get { return Value == AllItems[36].Value; }}

    /// <summary>
    /// Reads Value directly, so passing null throws NullReferenceException.
    /// </summary>
    public static explicit operator int(ActivityLogEventType type) { return type.Value; }
    /// <summary>
    /// Looks the number up in ValueLookup: (ActivityLogEventType)12 gives Move Folder From, while a
    /// gap such as 8 or 25 throws KeyNotFoundException.
    /// </summary>
    public static explicit operator ActivityLogEventType(int type) { return ValueLookup[type]; }

    /// <summary>
    /// Returns false and sets value to null for unknown text; a null text makes the dictionary
    /// throw ArgumentNullException instead of returning false.
    /// </summary>
    public static bool TryParse(string text, out ActivityLogEventType value)
    {
      return NameLookup.TryGetValue(text, out value);
    }

    /// <summary>
    /// Strict form of TryParse for callers that expect a known name.
    /// </summary>
    public static ActivityLogEventType Parse(string text)
    {
      ActivityLogEventType value;
      // The ArgumentException carries no message or parameter name, so the failing text is not
      // reported.
      if (! TryParse(text, out value))
        throw new ArgumentException();
      return value;
    }

    /// <summary>
    /// Casting to object forces a reference comparison with null without re-entering this operator;
    /// when a is non-null the check falls to Equals, which also handles a null b.
    /// </summary>
    public static bool operator ==(ActivityLogEventType a, ActivityLogEventType b)
    {
      return (object)a == null ? (object)b == null : a.Equals(b);
    }

    /// <summary>
    /// Mirrors == exactly, so the two operators never disagree.
    /// </summary>
    public static bool operator !=(ActivityLogEventType a, ActivityLogEventType b) 
    {
      return (object)a == null ? !((object)b == null) : !a.Equals(b);
    }

    /// <summary>
    /// Matches on type and number only; the name and active flag are ignored, which keeps this
    /// consistent with GetHashCode.
    /// </summary>
    public override bool Equals(object obj)
    {
      return
        (obj is ActivityLogEventType) &&
        ((ActivityLogEventType)obj).Value == Value;
    }

    /// <summary>
    /// Hashing the number keeps equal items in the same bucket when they are used as dictionary
    /// keys.
    /// </summary>
    public override int GetHashCode()
    {
      return Value.GetHashCode();
    }
  }
}
