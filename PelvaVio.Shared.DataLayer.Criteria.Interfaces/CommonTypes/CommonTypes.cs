/*
 * Defines fixed sets of named integer values: change kinds, signup kinds, move states,
 * notification kinds and intervals, features and lock kinds. It also defines a per-user set of
 * on/off notification switches. Each set class builds its instances once in its static
 * constructor, then fills a by-value lookup and a case-insensitive by-name lookup from AllItems,
 * so int casts, Parse and TryParse all hand back those same shared instances. The notification
 * option classes build their default list from EventNotificationType.ActiveItems. Every options
 * object starts as a copy of those defaults, and FromString and ToString move the on/off flags in
 * and out of an RListData text form.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PelvaVio.Core;
using PelvaVio.Core.Utils;
using PelvaVio.Core.Constants;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
/// <summary>
/// The values 1, 2 and 4 have gaps, so the by-value lookup is a dictionary rather than an array
/// indexed by value. Instances exist only as the three built in the static constructor, and Equals
/// compares Value alone, so a copy made by serialization still equals the shared instance.
/// </summary>
[Serializable]
public sealed class ObjectChangeType : EnumeratedValue
{
	/// <summary>
	/// Keyed by Value and filled in the static constructor; looking up any key other than 1, 2 or 4
	/// throws KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<int, ObjectChangeType>			ValueLookup = new Dictionary<int,ObjectChangeType>();
	/// <summary>
	/// Case-insensitive, so "create", "CREATE" and "Create" all find the same instance.
	/// </summary>
	private static readonly Dictionary<string, ObjectChangeType>		NameLookup = new Dictionary<string,ObjectChangeType>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// The named static properties read fixed positions of this array, so reordering entries
	/// changes what Create, Update and Delete return.
	/// </summary>
	public  static readonly ObjectChangeType[]							AllItems = null;
	/// <summary>
	/// Holds the same instances as AllItems; every entry is built with active set to true.
	/// </summary>
	public  static readonly ObjectChangeType[]							ActiveItems = null;

	private ObjectChangeType(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	/// <summary>
	/// Runs once before the type is first used. The order matters: AllItems must be filled before
	/// ActiveItems copies its entries and before the loop builds the lookups from it.
	/// </summary>
	static ObjectChangeType()
	{
		AllItems = new ObjectChangeType[]
		{
			new ObjectChangeType(1, "Create", true),
			new ObjectChangeType(2, "Update", true),
			new ObjectChangeType(4, "Delete", true),
		};

		ActiveItems = new ObjectChangeType[]
		{
			AllItems[0],
			AllItems[1],
			AllItems[2],
		};

		foreach (ObjectChangeType item in AllItems)
		{
			// The indexer lets a later item with a repeated value silently replace an earlier one,
			// whereas the Add on the next line throws.
			ValueLookup[item.Value] = item;
			// Add throws ArgumentException on a name that repeats, ignoring case, which makes type
			// initialization fail.
			NameLookup.Add(item.Name, item);
		}
	}

	/// <summary>
	/// Reads Value directly, so a null argument throws NullReferenceException.
	/// </summary>
	public static explicit operator int(ObjectChangeType type)
	{
		return type.Value;
	}

	public static explicit operator ObjectChangeType(int type)
	{
		// Only 1, 2 and 4 succeed; (ObjectChangeType)3 throws KeyNotFoundException.
		return ValueLookup[type];
	}

	/// <summary>
	/// Matches Name ignoring case. A null text throws ArgumentNullException from the dictionary
	/// instead of returning false.
	/// </summary>
	public static bool TryParse(string text, out ObjectChangeType value)
	{
		return NameLookup.TryGetValue(text, out value);
	}

	/// <summary>
	/// Unknown names throw an ArgumentException with no message, for example Parse("Remove").
	/// </summary>
	public static ObjectChangeType Parse(string text)
	{
		ObjectChangeType value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	/// <summary>
	/// The casts to object compare references with null, so this operator is not called again
	/// recursively. Two nulls are equal, and null against an instance is unequal.
	/// </summary>
	public static bool operator ==(ObjectChangeType a, ObjectChangeType b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(ObjectChangeType a, ObjectChangeType b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	/// <summary>
	/// Compares Value rather than references, so any two objects carrying the same Value are equal.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj is ObjectChangeType && ((ObjectChangeType)obj).Value == this.Value;
	}

	/// <summary>
	/// Consistent with Equals: equal Values give equal hashes.
	/// </summary>
	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    public static ObjectChangeType Create		{ get { return AllItems[0]; } }
    /// <summary>
    /// Compares Value rather than references, so the check also holds for an equal-valued copy that
    /// is not AllItems[0] itself.
    /// </summary>
    public bool                      IsCreate	{ get { return this.Value == AllItems[0].Value; } }
    public static ObjectChangeType Update		{ get { return AllItems[1]; } }
    public bool                      IsUpdate	{ get { return this.Value == AllItems[1].Value; } }
    public static ObjectChangeType Delete		{ get { return AllItems[2]; } }
    public bool                      IsDelete	{ get { return this.Value == AllItems[2].Value; } }
}

/// <summary>
/// Here the by-value lookup is an array whose index is the Value. This works because the values run
/// 0 to 3 with no gaps.
/// </summary>
[Serializable]
public sealed class SignupTypes : EnumeratedValue
{
	/// <summary>
	/// Declared with 0 and not read by any code shown here.
	/// </summary>
	private const int										BaseOffset = 0;
	/// <summary>
	/// Length 4 must be larger than the biggest Value. A new item with value 4 would throw
	/// IndexOutOfRangeException in the static constructor unless the array grows.
	/// </summary>
	private static readonly SignupTypes[]					ValueLookup = new SignupTypes[4];
	private static readonly Dictionary<string, SignupTypes>	NameLookup = new Dictionary<string,SignupTypes>(StringComparer.OrdinalIgnoreCase);
	public  static readonly SignupTypes[]					AllItems = null;
	public  static readonly SignupTypes[]					ActiveItems = null;

	private SignupTypes(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	static SignupTypes()
	{
		// Each Value doubles as the slot number in ValueLookup; for example Trial, with value 2,
		// lands in slot 2.
		AllItems = new SignupTypes[]
		{
			new SignupTypes(0, "Unknown", true),
			new SignupTypes(1, "Free", true),
			new SignupTypes(2, "Trial", true),
			new SignupTypes(3, "IntuitAnywhere", true),
		};

		ActiveItems = new SignupTypes[]
		{
			AllItems[0],
			AllItems[1],
			AllItems[2],
			AllItems[3],
		};

		foreach (SignupTypes item in AllItems)
		{
			// A value repeated here would overwrite the earlier slot without error, while a
			// repeated name fails on the next line.
			ValueLookup[item.Value] = item;
			NameLookup.Add(item.Name, item);
		}
	}

	public static explicit operator int(SignupTypes type)
	{
		return type.Value;
	}

	/// <summary>
	/// (SignupTypes)5 or any negative number throws IndexOutOfRangeException rather than
	/// KeyNotFoundException.
	/// </summary>
	public static explicit operator SignupTypes(int type)
	{
		return ValueLookup[type];
	}

	public static bool TryParse(string text, out SignupTypes value)
	{
		// Case-insensitive, so "intuitanywhere" finds IntuitAnywhere; null text throws
		// ArgumentNullException.
		return NameLookup.TryGetValue(text, out value);
	}

	public static SignupTypes Parse(string text)
	{
		SignupTypes value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	public static bool operator ==(SignupTypes a, SignupTypes b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(SignupTypes a, SignupTypes b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	public override bool Equals(object obj)
	{
		// Two SignupTypes with the same Value are equal even when they are different objects.
		return obj is SignupTypes && ((SignupTypes)obj).Value == this.Value;
	}

	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    public static SignupTypes Unknown				{ get { return AllItems[0]; } }
    public bool               IsUnknown				{ get { return this.Value == AllItems[0].Value; } }
    public static SignupTypes Free					{ get { return AllItems[1]; } }
    public bool               IsFree				{ get { return this.Value == AllItems[1].Value; } }
    public static SignupTypes Trial					{ get { return AllItems[2]; } }
    public bool               IsTrial				{ get { return this.Value == AllItems[2].Value; } }
    public static SignupTypes IntuitAnywhere		{ get { return AllItems[3]; } }
    /// <summary>
    /// Like the other Is properties, this compares values rather than references.
    /// </summary>
    public bool               IsIntuitAnywhere		{ get { return this.Value == AllItems[3].Value; } }
}

/// <summary>
/// Two contiguous values, 0 and 1, so the array lookup indexed by value is used.
/// </summary>
[Serializable]
public sealed class DocumentVersionMoveState : EnumeratedValue
{
	private const int										BaseOffset = 0;
	/// <summary>
	/// Length 2 fits the values 0 and 1; a third state with value 2 needs a longer array.
	/// </summary>
	private static readonly DocumentVersionMoveState[]		ValueLookup = new DocumentVersionMoveState[2];
	private static readonly Dictionary<string, DocumentVersionMoveState>	NameLookup = new Dictionary<string,DocumentVersionMoveState>(StringComparer.OrdinalIgnoreCase);
	public  static readonly DocumentVersionMoveState[]		AllItems = null;
	public  static readonly DocumentVersionMoveState[]		ActiveItems = null;

	private DocumentVersionMoveState(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	static DocumentVersionMoveState()
	{
		AllItems = new DocumentVersionMoveState[]
		{
			new DocumentVersionMoveState(0, "BeforeMove", true),
			new DocumentVersionMoveState(1, "AfterMove", true),
		};

		ActiveItems = new DocumentVersionMoveState[]
		{
			AllItems[0],
			AllItems[1],
		};

		foreach (DocumentVersionMoveState item in AllItems)
		{
			ValueLookup[item.Value] = item;
			NameLookup.Add(item.Name, item);
		}
	}

	public static explicit operator int(DocumentVersionMoveState type)
	{
		return type.Value;
	}

	public static explicit operator DocumentVersionMoveState(int type)
	{
		// Any int other than 0 or 1 throws IndexOutOfRangeException.
		return ValueLookup[type];
	}

	public static bool TryParse(string text, out DocumentVersionMoveState value)
	{
		// Expects the exact names "BeforeMove" or "AfterMove" in any case.
		return NameLookup.TryGetValue(text, out value);
	}

	public static DocumentVersionMoveState Parse(string text)
	{
		DocumentVersionMoveState value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	public static bool operator ==(DocumentVersionMoveState a, DocumentVersionMoveState b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(DocumentVersionMoveState a, DocumentVersionMoveState b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	public override bool Equals(object obj)
	{
		return obj is DocumentVersionMoveState && ((DocumentVersionMoveState)obj).Value == this.Value;
	}

	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    public static DocumentVersionMoveState BeforeMove				{ get { return AllItems[0]; } }
    public bool                           IsBeforeMove				{ get { return this.Value == AllItems[0].Value; } }
    public static DocumentVersionMoveState AfterMove				{ get { return AllItems[1]; } }
    public bool                           IsAfterMove				{ get { return this.Value == AllItems[1].Value; } }
}

/// <summary>
/// Its two instances also seed the default notification options, where each option's Id is the
/// instance's Value as text: "0" for Download and "1" for Upload.
/// </summary>
[Serializable]
public sealed class EventNotificationType : EnumeratedValue
{
	private const int												BaseOffset = 0;
	/// <summary>
	/// Sized 2 for the values 0 and 1.
	/// </summary>
	private static readonly EventNotificationType[]					ValueLookup = new EventNotificationType[2];
	private static readonly Dictionary<string, EventNotificationType>	NameLookup = new Dictionary<string,EventNotificationType>(StringComparer.OrdinalIgnoreCase);
	public  static readonly EventNotificationType[]					AllItems = null;
	public  static readonly EventNotificationType[]					ActiveItems = null;

	private EventNotificationType(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	static EventNotificationType()
	{
		// A new item added here also creates a new default option in EventNotificationOptions,
		// whose static constructor walks ActiveItems.
		AllItems = new EventNotificationType[]
		{
			new EventNotificationType(0, "Download", true),
			new EventNotificationType(1, "Upload", true),
		};

		ActiveItems = new EventNotificationType[]
		{
			AllItems[0],
			AllItems[1],
		};

		foreach (EventNotificationType item in AllItems)
		{
			ValueLookup[item.Value] = item;
			NameLookup.Add(item.Name, item);
		}
	}

	public static explicit operator int(EventNotificationType type)
	{
		return type.Value;
	}

	public static explicit operator EventNotificationType(int type)
	{
		// Out-of-range ints throw IndexOutOfRangeException.
		return ValueLookup[type];
	}

	public static bool TryParse(string text, out EventNotificationType value)
	{
		return NameLookup.TryGetValue(text, out value);
	}

	public static EventNotificationType Parse(string text)
	{
		EventNotificationType value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	public static bool operator ==(EventNotificationType a, EventNotificationType b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(EventNotificationType a, EventNotificationType b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	public override bool Equals(object obj)
	{
		return obj is EventNotificationType && ((EventNotificationType)obj).Value == this.Value;
	}

	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    public static EventNotificationType Download				{ get { return AllItems[0]; } }
    public bool                          IsDownload				{ get { return this.Value == AllItems[0].Value; } }
    public static EventNotificationType Upload					{ get { return AllItems[1]; } }
    public bool                          IsUpload				{ get { return this.Value == AllItems[1].Value; } }
}

/// <summary>
/// The names are display text with spaces and punctuation. Parse therefore needs that full text:
/// Parse("every hour") succeeds because case is ignored, but Parse("EveryHour") fails even though a
/// property of that name exists.
/// </summary>
[Serializable]
public sealed class EventNotificationIntervalType : EnumeratedValue
{
	private const int													BaseOffset = 0;
	/// <summary>
	/// Length 5 covers the values 0 to 4.
	/// </summary>
	private static readonly EventNotificationIntervalType[]				ValueLookup = new EventNotificationIntervalType[5];
	private static readonly Dictionary<string, EventNotificationIntervalType>	NameLookup = new Dictionary<string,EventNotificationIntervalType>(StringComparer.OrdinalIgnoreCase);
	public  static readonly EventNotificationIntervalType[]				AllItems = null;
	public  static readonly EventNotificationIntervalType[]				ActiveItems = null;

	private EventNotificationIntervalType(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	static EventNotificationIntervalType()
	{
		AllItems = new EventNotificationIntervalType[]
		{
			new EventNotificationIntervalType(0, "Every 15 Minutes", true),
			new EventNotificationIntervalType(1, "Every Hour", true),
			new EventNotificationIntervalType(2, "Twice a day (9:00 a.m. and 5:00 p.m.)", true),
			new EventNotificationIntervalType(3, "Once a day (9:00 a.m.)", true),
			new EventNotificationIntervalType(4, "Never", true),
		};

		ActiveItems = new EventNotificationIntervalType[]
		{
			AllItems[0],
			AllItems[1],
			AllItems[2],
			AllItems[3],
			AllItems[4],
		};

		foreach (EventNotificationIntervalType item in AllItems)
		{
			ValueLookup[item.Value] = item;
			NameLookup.Add(item.Name, item);
		}
	}

	public static explicit operator int(EventNotificationIntervalType type)
	{
		return type.Value;
	}

	public static explicit operator EventNotificationIntervalType(int type)
	{
		return ValueLookup[type];
	}

	public static bool TryParse(string text, out EventNotificationIntervalType value)
	{
		// The text must match a whole display name, including the parentheses and times, for
		// example "Once a day (9:00 a.m.)".
		return NameLookup.TryGetValue(text, out value);
	}

	public static EventNotificationIntervalType Parse(string text)
	{
		EventNotificationIntervalType value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	public static bool operator ==(EventNotificationIntervalType a, EventNotificationIntervalType b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(EventNotificationIntervalType a, EventNotificationIntervalType b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	public override bool Equals(object obj)
	{
		return obj is EventNotificationIntervalType && ((EventNotificationIntervalType)obj).Value == this.Value;
	}

	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    /// <summary>
    /// The property names are squeezed forms of the display names; they do not act as parse keys.
    /// </summary>
    public static EventNotificationIntervalType Every15Minutes				{ get { return AllItems[0]; } }
    public bool                                 IsEvery15Minutes			{ get { return this.Value == AllItems[0].Value; } }
    public static EventNotificationIntervalType EveryHour					{ get { return AllItems[1]; } }
    public bool                                 IsEveryHour					{ get { return this.Value == AllItems[1].Value; } }
    public static EventNotificationIntervalType Twiceaday900amand500pm		{ get { return AllItems[2]; } }
    public bool                                 IsTwiceaday900amand500pm	{ get { return this.Value == AllItems[2].Value; } }
    public static EventNotificationIntervalType Onceaday900am				{ get { return AllItems[3]; } }
    public bool                                 IsOnceaday900am				{ get { return this.Value == AllItems[3].Value; } }
    public static EventNotificationIntervalType Never						{ get { return AllItems[4]; } }
    public bool                                 IsNever						{ get { return this.Value == AllItems[4].Value; } }
}

/// <summary>
/// A single notification switch. Id and Name are fixed once built, and Value can change.
/// </summary>
public class EventNotificationOption : IClone<EventNotificationOption>
{
	/// <summary>
	/// In the default options this holds the numeric text of an EventNotificationType value, and it
	/// is the dictionary key in EventNotificationOptions.
	/// </summary>
	private string	_id;
	private string	_name;
	private bool	_value;

	/// <summary>
	/// Internal, so options are only created through the code in this assembly, such as the default
	/// list.
	/// </summary>
	internal EventNotificationOption(string id, string name, bool value)
	{
		_id = id;
		_name = name;
		_value = value;
	}

	/// <summary>
	/// Copies all three fields; the strings are shared, which is harmless because strings cannot
	/// change.
	/// </summary>
	internal EventNotificationOption(EventNotificationOption rhs)
	{
		_id = rhs._id;
		_name = rhs._name;
		_value = rhs._value;
	}

	public string Id
	{
		get
		{
			return _id;
		}
	}

	/// <summary>
	/// Parses Id as an integer on every read. A non-numeric Id throws FormatException, and Id "1"
	/// yields the ActivityLogEventType whose underlying value is 1.
	/// </summary>
	public PelvaVio.Core.Constants.ActivityLogEventType EventType
	{
		get
		{
			int eventType = int.Parse(this.Id);
			return (PelvaVio.Core.Constants.ActivityLogEventType)eventType;
		}
	}

	public string Name
	{
		get
		{
			return _name;
		}
	}

	/// <summary>
	/// The only changeable state. Cloning exists so that changing it on one owner's option leaves
	/// the shared defaults untouched.
	/// </summary>
	public bool Value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
		}
	}

	/// <summary>
	/// Equal only when Id, Name and Value all match; the argument must be non-null or a
	/// NullReferenceException follows.
	/// </summary>
	public bool Equals(EventNotificationOption eventNotificationOption)
	{
		return 
			_id == eventNotificationOption.Id &&
			_name == eventNotificationOption.Name &&
			_value == eventNotificationOption.Value;
	}

	/// <summary>
	/// Returns a separate option, so later Value changes on either copy do not affect the other.
	/// </summary>
	public EventNotificationOption Clone()
	{
		return new EventNotificationOption(this);
	}
}

/// <summary>
/// One user's on/off switches, one per notification kind, keyed by option Id. An instance can never
/// hold an Id absent from the default list, because parsing and setting only change existing
/// entries.
/// </summary>
public class EventNotificationOptions
{
	/// <summary>
	/// Shared by all instances and never exposed. Each instance clones these entries before
	/// changing anything.
	/// </summary>
	private static List<EventNotificationOption>		_defaultUserNotificationsOptions;
	/// <summary>
	/// Keyed by option Id; each instance owns its own option objects.
	/// </summary>
	private Dictionary<string, EventNotificationOption>	_userNotificationsOptions = new Dictionary<string, EventNotificationOption>();

	/// <summary>
	/// Builds one switched-off option per active EventNotificationType: ("0", "Download", false)
	/// and ("1", "Upload", false).
	/// </summary>
	static EventNotificationOptions()
	{
		_defaultUserNotificationsOptions = new List<EventNotificationOption>();

		foreach (EventNotificationType type in EventNotificationType.ActiveItems)
		{
			_defaultUserNotificationsOptions.Add(new EventNotificationOption(type.Value.ToString(), type.Name, false));
		}
	}

	/// <summary>
	/// Clones each source option, so setters on this instance never alter the defaults or another
	/// instance. Dictionary.Add throws ArgumentException if two options share an Id.
	/// </summary>
	private EventNotificationOptions(IEnumerable<EventNotificationOption> userNotificationsOptions)
	{
		foreach (EventNotificationOption option in userNotificationsOptions)
		{
			_userNotificationsOptions.Add(option.Id.ToString(), option.Clone());
		}
	}

	/// <summary>
	/// Every option starts switched off.
	/// </summary>
	public EventNotificationOptions()
		: this(_defaultUserNotificationsOptions)
	{
	}

	/// <summary>
	/// Starts from the defaults, so any Id missing from the text stays false. Null or empty text
	/// returns the defaults unchanged.
	/// </summary>
	private EventNotificationOptions(string text)
		: this(_defaultUserNotificationsOptions)
	{
		if (string.IsNullOrEmpty(text))
			return;

		// The text is expected to hold a list of pairs: child 0 is the option Id and child 1 is
		// the flag.
		RListData rds = RListData.FromString(text);

		foreach (RListData item in rds.Children)
		{
			RListData tmpItem = item as RListData;
			string userNotificationsOptionId = tmpItem.GetChild(0).Data;
			string strValue = tmpItem.GetChild(1).Data;
			// Only the exact text "1" means on; "0", "true" or anything else means off.
			bool value = (strValue == "1");

			EventNotificationOption userNotificationsOption = null;
            // Ids not already present are skipped, so text cannot add options.
            if (_userNotificationsOptions.TryGetValue(userNotificationsOptionId, out userNotificationsOption))
            {
			    userNotificationsOption.Value = value;
            }
		}
	}

	/// <summary>
	/// For example, text from ToString of an instance with only Upload on parses back to Download
	/// off and Upload on.
	/// </summary>
	public static EventNotificationOptions FromString(string text)
	{
		return new EventNotificationOptions(text);
	}

	/// <summary>
	/// Writes one (Id, "1" or "0") pair per option in dictionary enumeration order, the same shape
	/// the string constructor reads back.
	/// </summary>
	public override string ToString()
	{
		List<RListData> children = new List<RListData>();

		foreach (EventNotificationOption option in _userNotificationsOptions.Values)
		{
			children.Add( new RListData(option.Id, option.Value ? "1" : "0") );
		}

		return new RListData(children).ToString();
	}

	/// <summary>
	/// Yields the stored option objects rather than copies, so setting Value on a yielded option
	/// changes this instance.
	/// </summary>
	public IEnumerable<EventNotificationOption> NotificationsOptions
	{
		get
		{
            foreach (EventNotificationOption permissionQualification in _userNotificationsOptions.Values)
				yield return permissionQualification;
		}
	}

	/// <summary>
	/// An unknown Id returns false, the same answer as an option that exists and is off.
	/// </summary>
	public bool GetValue(string id)
	{
		EventNotificationOption userNotificationsOption = null;
        if (!_userNotificationsOptions.TryGetValue(id, out userNotificationsOption))
        {
			return false;
		}
		return userNotificationsOption.Value;
	}

	/// <summary>
	/// An unknown Id is ignored without error, so the option count never changes here.
	/// </summary>
	public void SetUserNotificationOption(string userNotificationsOptionId, bool value)
	{
		EventNotificationOption userNotificationsOption = null;
        if (!_userNotificationsOptions.TryGetValue(userNotificationsOptionId, out userNotificationsOption))
        {
			return;
		}
		userNotificationsOption.Value = value;
	}

	public void SetUserNotificationOption(EventNotificationType option, bool value)
	{
		EventNotificationOption userNotificationsOption = null;
        // Builds the key from Value as text, matching the default Ids; for example Upload looks up
        // "1".
        if (!_userNotificationsOptions.TryGetValue(option.Value.ToString(), out userNotificationsOption))
        {
			return;
		}
		userNotificationsOption.Value = value;
	}
	
	/// <summary>
	/// For a fresh instance, GetCountByValue(false) returns 2 and GetCountByValue(true) returns 0.
	/// </summary>
	public int GetCountByValue(bool value)
	{
		int count = 0;

		foreach(EventNotificationOption userNotificationsOption in _userNotificationsOptions.Values)
		{
			if (userNotificationsOption.Value == value)
				count ++;
		}
		return count;
	}

	/// <summary>
	/// Passes the current options to the private constructor, which clones each one. The copy keeps
	/// the current flags, and later changes to either instance stay separate.
	/// </summary>
	public EventNotificationOptions Clone()
	{
		return new EventNotificationOptions(_userNotificationsOptions.Values);
	}

	/// <summary>
	/// Walks the argument's options and requires each to exist here with equal Id, Name and Value.
	/// The loop continues after a mismatch, but the result stays false. The argument must be
	/// non-null.
	/// </summary>
	public bool Equals(EventNotificationOptions eventNotificationOptions)
	{
		bool result =  true;

		foreach (EventNotificationOption parm in eventNotificationOptions.NotificationsOptions)
		{
			EventNotificationOption tmpOption = null;
            if (!_userNotificationsOptions.TryGetValue(parm.Id, out tmpOption))
            {
				result = false;
			}
			else if (!tmpOption.Equals(parm))
			{
				result = false;
			}
		}
		return result;
	}
}

/// <summary>
/// Its values run 0 to 25 with 10 absent, so from index 10 onward the AllItems position and the
/// Value differ by one. A dictionary serves as the by-value lookup because of that gap.
/// </summary>
[Serializable]
public sealed class Features : EnumeratedValue
{
	/// <summary>
	/// (Features)10 throws KeyNotFoundException, since no entry has that value.
	/// </summary>
	private static readonly Dictionary<int, Features>		ValueLookup = new Dictionary<int,Features>();
	private static readonly Dictionary<string, Features>	NameLookup = new Dictionary<string,Features>(StringComparer.OrdinalIgnoreCase);
	public  static readonly Features[]						AllItems = null;
	public  static readonly Features[]						ActiveItems = null;

	private Features(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	static Features()
	{
		// The named properties below read fixed indexes of this array. Inserting an entry in the
		// middle shifts every later property onto the wrong item.
		AllItems = new Features[]
		{
			new Features(0, "None", true),
			new Features(1, "CreateChildFolder", true),
			new Features(2, "Security", true),
			new Features(3, "Write", true),
			new Features(4, "CreateChildFile", true),
			new Features(5, "Delete", true),
			new Features(6, "AdvancedSecurity", true),
			new Features(7, "AffiliateEnabled", true),
			new Features(8, "ManageBilling", true),
			new Features(9, "CanViewSimpleView", true),
			new Features(11, "ManageLicenses", true),
			new Features(12, "CanSendLink", true),
			new Features(13, "CustomizeBranding", true),
			new Features(14, "CanViewActivityLog", true),
			new Features(15, "MyNotificationPreferences", true),
			new Features(16, "ManageNotificationPreferences", true),
			new Features(17, "CanViewRecycleBin", true),
			new Features(18, "CanViewVersionHistory", true),
			new Features(19, "CanMoveCopy", true),
			new Features(20, "PaymentMethod", true),
			new Features(21, "ViewProperties", true),
			new Features(22, "ManageClientsInvitations", true),
			new Features(23, "ManageEngagements", true),
			new Features(24, "ManageEmailTemplates", true),
			new Features(25, "ViewDashboard", true),
		};

		// Lists all 25 items, so every feature counts as active.
		ActiveItems = new Features[]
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
		};

		foreach (Features item in AllItems)
		{
			ValueLookup[item.Value] = item;
			NameLookup.Add(item.Name, item);
		}
	}

	public static explicit operator int(Features type)
	{
		return type.Value;
	}

	public static explicit operator Features(int type)
	{
		// Succeeds for 0 to 9 and 11 to 25 only.
		return ValueLookup[type];
	}

	public static bool TryParse(string text, out Features value)
	{
		return NameLookup.TryGetValue(text, out value);
	}

	public static Features Parse(string text)
	{
		Features value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	public static bool operator ==(Features a, Features b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(Features a, Features b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	public override bool Equals(object obj)
	{
		return obj is Features && ((Features)obj).Value == this.Value;
	}

	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    public static Features None							{ get { return AllItems[0]; } }
    public bool            IsNone						{ get { return this.Value == AllItems[0].Value; } }
    public static Features CreateChildFolder			{ get { return AllItems[1]; } }
    public bool            IsCreateChildFolder			{ get { return this.Value == AllItems[1].Value; } }
    public static Features Security						{ get { return AllItems[2]; } }
    public bool            IsSecurity					{ get { return this.Value == AllItems[2].Value; } }
    public static Features Write						{ get { return AllItems[3]; } }
    public bool            IsWrite						{ get { return this.Value == AllItems[3].Value; } }
    public static Features CreateChildFile				{ get { return AllItems[4]; } }
    public bool            IsCreateChildFile			{ get { return this.Value == AllItems[4].Value; } }
    public static Features Delete						{ get { return AllItems[5]; } }
    public bool            IsDelete						{ get { return this.Value == AllItems[5].Value; } }
    public static Features AdvancedSecurity				{ get { return AllItems[6]; } }
    public bool            IsAdvancedSecurity			{ get { return this.Value == AllItems[6].Value; } }
    public static Features AffiliateEnabled				{ get { return AllItems[7]; } }
    public bool            IsAffiliateEnabled			{ get { return this.Value == AllItems[7].Value; } }
    public static Features ManageBilling				{ get { return AllItems[8]; } }
    public bool            IsManageBilling				{ get { return this.Value == AllItems[8].Value; } }
    public static Features CanViewSimpleView			{ get { return AllItems[9]; } }
    public bool            IsCanViewSimpleView			{ get { return this.Value == AllItems[9].Value; } }
    /// <summary>
    /// Index 10 holds ManageLicenses, whose value is 11; likewise AllItems[24] is ViewDashboard
    /// with value 25.
    /// </summary>
    public static Features ManageLicenses				{ get { return AllItems[10]; } }
    public bool            IsManageLicenses				{ get { return this.Value == AllItems[10].Value; } }
    public static Features CanSendLink					{ get { return AllItems[11]; } }
    public bool            IsCanSendLink				{ get { return this.Value == AllItems[11].Value; } }
    public static Features CustomizeBranding			{ get { return AllItems[12]; } }
    public bool            IsCustomizeBranding			{ get { return this.Value == AllItems[12].Value; } }
    public static Features CanViewActivityLog			{ get { return AllItems[13]; } }
    public bool            IsCanViewActivityLog			{ get { return this.Value == AllItems[13].Value; } }
    public static Features MyNotificationPreferences	{ get { return AllItems[14]; } }
    public bool            IsMyNotificationPreferences	{ get { return this.Value == AllItems[14].Value; } }
    public static Features ManageNotificationPreferences	{ get { return AllItems[15]; } }
    public bool            IsManageNotificationPreferences	{ get { return this.Value == AllItems[15].Value; } }
    public static Features CanViewRecycleBin			{ get { return AllItems[16]; } }
    public bool            IsCanViewRecycleBin			{ get { return this.Value == AllItems[16].Value; } }
    public static Features CanViewVersionHistory		{ get { return AllItems[17]; } }
    public bool            IsCanViewVersionHistory		{ get { return this.Value == AllItems[17].Value; } }
    public static Features CanMoveCopy					{ get { return AllItems[18]; } }
    public bool            IsCanMoveCopy				{ get { return this.Value == AllItems[18].Value; } }
    public static Features PaymentMethod				{ get { return AllItems[19]; } }
    public bool            IsPaymentMethod				{ get { return this.Value == AllItems[19].Value; } }
    public static Features ViewProperties				{ get { return AllItems[20]; } }
    public bool            IsViewProperties				{ get { return this.Value == AllItems[20].Value; } }
    public static Features ManageClientsInvitations		{ get { return AllItems[21]; } }
    public bool            IsManageClientsInvitations	{ get { return this.Value == AllItems[21].Value; } }
    public static Features ManageEngagements			{ get { return AllItems[22]; } }
    public bool            IsManageEngagements			{ get { return this.Value == AllItems[22].Value; } }
    public static Features ManageEmailTemplates			{ get { return AllItems[23]; } }
    public bool            IsManageEmailTemplates		{ get { return this.Value == AllItems[23].Value; } }
    public static Features ViewDashboard				{ get { return AllItems[24]; } }
    public bool            IsViewDashboard				{ get { return this.Value == AllItems[24].Value; } }
}

/// <summary>
/// Three contiguous values, 0 to 2, so an array indexed by value works as the by-value lookup.
/// </summary>
[Serializable]
public sealed class LockTypes : EnumeratedValue
{
	private const int									BaseOffset = 0;
	/// <summary>
	/// Length 3 must grow if a lock kind with value 3 is added.
	/// </summary>
	private static readonly LockTypes[]					ValueLookup = new LockTypes[3];
	private static readonly Dictionary<string, LockTypes>	NameLookup = new Dictionary<string,LockTypes>(StringComparer.OrdinalIgnoreCase);
	public  static readonly LockTypes[]					AllItems = null;
	public  static readonly LockTypes[]					ActiveItems = null;

	private LockTypes(int value, string name, bool active)
		: base(value, name, active)
	{
	}

	static LockTypes()
	{
		AllItems = new LockTypes[]
		{
			new LockTypes(0, "NoLock", true),
			new LockTypes(1, "WriteLock", true),
			new LockTypes(2, "ExclusiveLock", true),
		};

		ActiveItems = new LockTypes[]
		{
			AllItems[0],
			AllItems[1],
			AllItems[2],
		};

		foreach (LockTypes item in AllItems)
		{
			ValueLookup[item.Value] = item;
			NameLookup.Add(item.Name, item);
		}
	}

	public static explicit operator int(LockTypes type)
	{
		return type.Value;
	}

	public static explicit operator LockTypes(int type)
	{
		// Ints outside 0 to 2 throw IndexOutOfRangeException.
		return ValueLookup[type];
	}

	public static bool TryParse(string text, out LockTypes value)
	{
		// Accepts "NoLock", "WriteLock" or "ExclusiveLock" in any case.
		return NameLookup.TryGetValue(text, out value);
	}

	public static LockTypes Parse(string text)
	{
		LockTypes value;

		if (!TryParse(text, out value))
			throw new ArgumentException();

		return value;
	}

	public static bool operator ==(LockTypes a, LockTypes b)
	{
		if ((object)a == null)
			return ((object)b == null);

		return a.Equals(b);
	}

	public static bool operator !=(LockTypes a, LockTypes b)
	{
		if ((object)a == null)
			return !((object)b == null);

		return !a.Equals(b);
	}

	public override bool Equals(object obj)
	{
		return obj is LockTypes && ((LockTypes)obj).Value == this.Value;
	}

	public override int GetHashCode()
	{
		return this.Value.GetHashCode();
	}

    public static LockTypes NoLock				{ get { return AllItems[0]; } }
    public bool             IsNoLock			{ get { return this.Value == AllItems[0].Value; } }
    public static LockTypes WriteLock			{ get { return AllItems[1]; } }
    public bool             IsWriteLock			{ get { return this.Value == AllItems[1].Value; } }
    public static LockTypes ExclusiveLock		{ get { return AllItems[2]; } }
    public bool             IsExclusiveLock		{ get { return this.Value == AllItems[2].Value; } }
}

}
