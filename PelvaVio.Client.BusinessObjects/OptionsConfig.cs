/*
 * Loads a set of user options from the configuration manager as a flat, case-insensitive map of
 * string values and exposes them as typed properties. Fetch builds a context path through
 * Criteria, and DataPortal_Fetch fills the map for that path. Each property converts through Get
 * and Set, and Set also raises change notification. Names in SecureUserProperties go through the
 * secure user-property calls in both directions and are kept out of the plain store. A null value
 * in the map marks an entry for deletion when DataPortal_Update writes the whole map back; after
 * that an options-changed event is published.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Drawing;
using System.Management;

using Csla;
using PelvaVio;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.BusinessObjects
{
    public class OptionsConfig : BusinessBase<OptionsConfig>
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Option names read and written through the secure user-property calls; both DataPortal
        /// methods skip them when handling the plain user store.
        /// </summary>
        private static readonly string[] SecureUserProperties = new string[] { "LogonPassword" };
        /// <summary>
        /// Turns the Fetch arguments into the configuration path that scopes every read and write.
        /// With no arguments the path is just "Options". Fetch("Scan", 2) gives "Options",
        /// PathChar, "Scan", PathChar and "2" joined together.
        /// </summary>
        private class Criteria
        {
            public readonly string Context;
            public Criteria(params object[] context)
            {
                // context is a list of groups to drill into
                IConfigurationManager cfgMgr = ServiceManager.Get<IConfigurationManager>();

                StringBuilder buffer = new StringBuilder();
                buffer.Append("Options");

                foreach (object item in context)
                {
                    buffer.Append(cfgMgr.PathChar);
                    // Each item is formatted with its own ToString, so numbers and enums become
                    // text segments; a null item adds an empty segment.
                    buffer.AppendFormat("{0}", item);
                }

                // create the context path
                this.Context = buffer.ToString();            
            }
        }

        /// <summary>
        /// Configuration path from Criteria; it scopes all configuration-manager calls and is the
        /// object's id.
        /// </summary>
        private string _context;
        /// <summary>
        /// Raw option text keyed without regard to case; a null value means the entry is removed
        /// from the store on the next save.
        /// </summary>
        private Dictionary<string, string> _options;
        /// <summary>
        /// Private, so instances come only from Fetch through the data portal.
        /// </summary>
        private OptionsConfig()
        {
            _options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts the stored text for name to T, returning defaultValue when the key is absent or
        /// its value is null. Enums parse by name or number, and on failure fall back to the
        /// default without touching the map. Any other failed conversion logs the text and nulls
        /// the entry, so the next save deletes it. Example: a stored "yes" read as bool fails, is
        /// logged, and gives defaultValue.
        /// </summary>
        private T Get<T>(string name, T defaultValue)
        {
            string value;
            if (!_options.TryGetValue(name, out value)) return defaultValue;
            if (value == null) return defaultValue;
            try
            {
                if (typeof(T).IsEnum)
                    try { return (T)Enum.Parse(typeof(T), value); }
                    catch { return defaultValue; }

                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception e)
            {
                OptionsConfig.Logger.ErrorFormat("Removing option '{0}' "
                + "due to conversion error from string '{1}', details = {2}",
                name, value, e.ToString());
                _options[name] = null;
                return defaultValue;
            }
        }

        /// <summary>
        /// Stores value as text. Null clears the entry without raising a change. Otherwise the map
        /// is written, and PropertyHasChanged raised, only when the new text differs from the held
        /// text, compared case-sensitively.
        /// </summary>
        private void Set<T>(string name, T value)
        {
            string strval = null;
            if (value != null) strval = (string)Convert.ChangeType(value, typeof(string));

            if (strval == null)
            {
                _options[name] = null;
            }
            else
            {
                string current = null;
                _options.TryGetValue(name, out current);
                if (current != strval)
                {
                    _options[name] = strval;
                    this.PropertyHasChanged(name);
                }
            }
        }

        /// <summary>
        /// The Lacerte/ProSeries switches of the options page over the extensions of the product's
        /// years that the registered adapters read (040's PTDesktopTypes: the product's name in
        /// lower case): Checked when all are enabled, Unchecked when none is, Indeterminate when
        /// some are. Setting Checked or Unchecked switches every year; Indeterminate or the state
        /// they already have leaves each year as it is.
        /// </summary>
        public System.Windows.Forms.CheckState EnableLacerte
        {
            get { return GetExtensionsState(LacerteYears); }
            set { SetExtensionsState(LacerteYears, value); }
        }

        public System.Windows.Forms.CheckState EnableProSeries
        {
            get { return GetExtensionsState(ProSeriesYears); }
            set { SetExtensionsState(ProSeriesYears, value); }
        }

        private static readonly string[] LacerteYears = { "lacerte2016", "lacerte2017" };
        private static readonly string[] ProSeriesYears = { "proseries2016", "proseries2017" };

        private System.Windows.Forms.CheckState GetExtensionsState(string[] names)
        {
            // Years whose option is missing or unreadable read as Unknown and count as not
            // enabled. Example: with lacerte2016 Enabled and lacerte2017 Unknown, enabled is 1 of
            // 2, giving Indeterminate.
            int enabled = Array.FindAll(names, name => GetExtensionEnabled(name) == ExtensionEnabled.Enabled).Length;
            return enabled == names.Length ? System.Windows.Forms.CheckState.Checked
                : enabled == 0 ? System.Windows.Forms.CheckState.Unchecked
                : System.Windows.Forms.CheckState.Indeterminate;
        }

        private void SetExtensionsState(string[] names, System.Windows.Forms.CheckState value)
        {
            // Returning when the state already matches leaves Unknown years untouched. Example:
            // Unchecked over one Disabled and one Unknown year writes nothing.
            if (value == System.Windows.Forms.CheckState.Indeterminate || value == GetExtensionsState(names))
                return;
            foreach (string name in names)
                SetExtensionEnabled(name, value == System.Windows.Forms.CheckState.Checked ? ExtensionEnabled.Enabled : ExtensionEnabled.Disabled);
        }

        /// <summary>
        /// Reads through the key from ExtensionName; a missing or unparsable value gives Unknown.
        /// </summary>
        public ExtensionEnabled GetExtensionEnabled(string name)
        {
            return this.Get<ExtensionEnabled>(this.ExtensionName(name), ExtensionEnabled.Unknown);
        }

        public void SetExtensionEnabled(string name, ExtensionEnabled enabled)
        {
            this.Set<ExtensionEnabled>(this.ExtensionName(name), enabled);
        }

        /// <summary>
        /// Maps an extension name to its option key. The listed names keep fixed legacy keys; every
        /// other name becomes "Enable_" plus its lower-case form, so "Lacerte2016" maps to
        /// "Enable_lacerte2016". The switch compares case-sensitively, so "Lacerte2013" misses its
        /// case and gets "Enable_lacerte2013".
        /// </summary>
        public string ExtensionName(string name)
        {
            // Legacy application, never add names here, add to the expression below
            switch (name)
            {
                case "lacerte2013":
                    return "EnableLacerte";
                case "proseries2013":
                    return "EnableProSeries";
                case "efilecabinet":
                    return "EnableCSVeFileCabinet";
                case "outlook":
                    return "EnableCSVOutlook";
                case "belnoren":
                    return "EnableCSVBelnoRen";
            }
            return String.Format("Enable_{0}", name.ToLower());
        }

        public bool AutoBackupWithoutPrompt
        {
            get { return this.Get<bool>("AutoBackupWithoutPrompt", false); }
            set { this.Set<bool>("AutoBackupWithoutPrompt", value); }
        }

        public bool AutoAcceptScans
        {
            get { return this.Get<bool>("AutoAcceptScans", false); }
            set { this.Set<bool>("AutoAcceptScans", value); }
        }

        public string AutoRouteDocuments
        {
            get 
            {
                string value = this.Get<string>("AutoRouteDocuments", null);
                if (value == null) return null;
                // String's ToString with a format provider returns the same text, so the stored
                // value comes back unchanged.
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            set { this.Set<string>("AutoRouteDocuments", value); }
        }

        public bool AutoConnectWebDrive
        {
            get { return this.Get<bool>("AutoConnectWebDrive", false); }
            set { this.Set<bool>("AutoConnectWebDrive", value); }
        }

        public string WebDriveLetter
        {
            get { return this.Get<string>("WebDriveLetter", null); }
            set { this.Set<string>("WebDriveLetter", value); }
        }

        public int RemindMeInDays
        {
            get
            {
                // The reminder is kept as a stored date, so the day count shrinks as time passes.
                // Ceiling rounds partial days up: 2.3 days left gives 3, and half a day overdue
                // gives 0. With no stored date, the MinValue default yields a large negative
                // count.
                DateTime date = this.GetDateTime("RemindMe", DateTime.MinValue);
                TimeSpan remaining = date - DateTime.Now;
                double days = remaining.TotalDays;
                if (days > 999) days = 999; // don't overflow the int if accidentally set to far future
                return (int)Math.Ceiling(days);
            }
            set
            {
                // Saves the absolute due date, now plus value days; a negative value puts it in
                // the past.
                DateTime date = DateTime.Now + TimeSpan.FromDays((double)value);
                this.SetDateTime("RemindMe", date);
            }
        }

        public bool RemindNow
        {
            // True once the due date is reached or passed, and also when no reminder was ever set.
            get { return this.RemindMeInDays <= 0; }
        }

        public bool ToolBarBkGrndUseCustom
        {
            get { return this.Get<bool>("ToolBarBkGrndUseCustom", false); }
            set { this.Set<bool>("ToolBarBkGrndUseCustom", value); }
        }

        public Color ToolBarBkGrndWhenAvailableBEGIN
        {
            // This applies to all four toolbar colors: with custom colors off, the system color is
            // returned whatever is stored; otherwise the stored ARGB value is used, defaulting to
            // the system color's ARGB.
            get { return ToolBarBkGrndUseCustom ? Color.FromArgb(this.Get<int>("ToolBarBkGrndWhenAvailableBEGIN", SystemColors.ActiveCaption.ToArgb())) : SystemColors.ActiveCaption; }
            // The setter stores even while custom colors are off, but in that case
            // DataPortal_Update nulls these four entries, deleting them from the store.
            set { this.Set<int>("ToolBarBkGrndWhenAvailableBEGIN", value.ToArgb()); }
        }

        public Color ToolBarBkGrndWhenAvailableEND
        {
            get { return ToolBarBkGrndUseCustom ? Color.FromArgb(this.Get<int>("ToolBarBkGrndWhenAvailableEND", SystemColors.GradientActiveCaption.ToArgb())) : SystemColors.GradientActiveCaption; }
            set { this.Set<int>("ToolBarBkGrndWhenAvailableEND", value.ToArgb()); }
        }

        public Color ToolBarBkGrndWhenDisabledBEGIN
        {
            get { return ToolBarBkGrndUseCustom ? Color.FromArgb(this.Get<int>("ToolBarBkGrndWhenDisabledBEGIN", SystemColors.InactiveCaption.ToArgb())) : SystemColors.InactiveCaption; }
            set { this.Set<int>("ToolBarBkGrndWhenDisabledBEGIN", value.ToArgb()); }
        }

        public Color ToolBarBkGrndWhenDisabledEND
        {
            get { return ToolBarBkGrndUseCustom ? Color.FromArgb(this.Get<int>("ToolBarBkGrndWhenDisabledEND", SystemColors.GradientInactiveCaption.ToArgb())) : SystemColors.GradientInactiveCaption; }
            set { this.Set<int>("ToolBarBkGrndWhenDisabledEND", value.ToArgb()); }
        }

        public bool PreviewOnScanComplete
        {
            get { return this.Get<bool>("PreviewOnScanComplete", true); }
            set { this.Set<bool>("PreviewOnScanComplete", value); }
        }

        public bool SilentAutoBackup
        {
            get { return this.Get<bool>("SilentAutoBackup", true); }
            set { this.Set<bool>("SilentAutoBackup", value); }
        }

        public string LogonEmail
        {
            get { return this.Get<string>("LogonEmail", string.Empty); }
            set { this.Set<string>("LogonEmail", value); }
        }

        public string LogonPassword
        {
            // Listed in SecureUserProperties, so this value is saved and loaded through the secure
            // user-property calls rather than the plain store.
            get { return this.Get<string>("LogonPassword", string.Empty); }
            set { this.Set<string>("LogonPassword", value); }
        }

        public bool RememberMe
        {
            get { return this.Get<bool>("RememberMe", false); }
            set { this.Set<bool>("RememberMe", value); }
        }

        public DateTime LastRunTime
        {
            // Stored as a tick count through GetDateTime; an absent value reads as
            // DateTime.MinValue.
            get { return this.GetDateTime("LastRunTime", DateTime.MinValue); }
            set { this.SetDateTime("LastRunTime", value); }
        }

        public string LastScannerUsed
        {
            get { return this.Get<string>("LastScannerUsed", string.Empty); }
            set { this.Set<string>("LastScannerUsed", value); }
        }

        public string LastInboxUsed
        {
            get { return this.Get<string>("LastInboxUsed", string.Empty); }
            set { this.Set<string>("LastInboxUsed", value); }
        }

        public string[] LastReadMessages
        {
            get
            {
                string stringValue = this.Get<string>("LastReadMessages", string.Empty);

                if (string.IsNullOrEmpty(stringValue))
                {
                    return new string[0];
                }

                // Entries are joined with '|' on write, so an entry that itself contains '|' comes
                // back as separate entries.
                return stringValue.Split('|');
            }
            set
            {
                // An empty array stores an empty string, which reads back as an empty array.
                this.Set<string>("LastReadMessages", String.Join<string>("|", value));
            }
        }

        public System.Collections.Generic.Dictionary<string, int> Rotations
        {
            get
            {
                string stringValue = this.Get<string>("Rotations", string.Empty);
                Dictionary<string, int> rotations = new Dictionary<string, int>();
                if (string.IsNullOrEmpty(stringValue))
                {
                    return rotations;
                }

                // The format is key,value pairs separated by ';'. Example: {a:90, b:180} is stored
                // as "a,90;b,180" and parsed back the same way.
                foreach (string line in stringValue.Split(';'))
                {
                    string[] kvp = line.Split(',');
                    // int.Parse and Add throw on a malformed number or a repeated key, so the
                    // stored text must keep the form the setter writes.
                    rotations.Add(kvp[0], int.Parse(kvp[1]));
                }
                return rotations;
            }
            set
            {
                StringBuilder buffer = new StringBuilder();
                foreach (var kvp in value)
                {
                    if (buffer.Length != 0) buffer.Append(";");
                    buffer.AppendFormat("{0},{1}", kvp.Key, kvp.Value);
                }

                this.Set<string>("Rotations", buffer.ToString());
            }
        }

        public string LastAllInboxLocation
        {
            get { return this.Get<string>("LastAllInboxLocation", string.Empty); }
            set { this.Set<string>("LastAllInboxLocation", value); }
        }

        public string LastAllFolderLocation
        {
            get { return this.Get<string>("LastAllFolderLocation", string.Empty); }
            set { this.Set<string>("LastAllFolderLocation", value); }
        }

        public int LastInboxViewTab
        {
            get { return this.Get<int>("LastInboxViewTab", 0); }
            set { this.Set<int>("LastInboxViewTab", value); }
        }

        public bool FileRouterUseInbox
        {
            get 
			{ 
				return this.Get<bool>("FileRouter_AlwaysUseInbox", false); 
			}
            // The three FileRouter options are set together: true for one sets the other two
            // false, while false sets both others true. Example: FileRouterUseInbox = false leaves
            // Inbox false and Application and Toolbar true.
            set 
			{
				this.Set<bool>("FileRouter_AlwaysUseInbox", value);
				this.Set<bool>("FileRouter_AlwaysUseApplication", !value);
				this.Set<bool>("FileRouter_AlwaysUseToolbar", !value);
			}
        }

        public bool FileRouterUseToolbar
        {
            get 
			{
				return this.Get<bool>("FileRouter_AlwaysUseToolbar", false); 
			}
            set 
			{
				this.Set<bool>("FileRouter_AlwaysUseToolbar", value);
				this.Set<bool>("FileRouter_AlwaysUseInbox", !value);
				this.Set<bool>("FileRouter_AlwaysUseApplication", !value);
			}
        }


        public bool FileRouterUseApplication
        {
            get
            {
                // Application is the only router option that defaults to true, so with nothing
                // stored it reads as selected.
                return this.Get<bool>("FileRouter_AlwaysUseApplication", true);
            }
            set
            {
				this.Set<bool>("FileRouter_AlwaysUseApplication", value);
				this.Set<bool>("FileRouter_AlwaysUseInbox", !value);
				this.Set<bool>("FileRouter_AlwaysUseToolbar", !value);
            }
        }
		
        /// <summary>
        /// Dates are held as their tick count in a long, so the instant round-trips through the
        /// string store; the DateTime Kind is not kept.
        /// </summary>
        private DateTime GetDateTime(string name, DateTime dflt)
        {
            long ticks = dflt.Ticks;
            ticks = this.Get<long>(name, ticks);
            return new DateTime(ticks);
        }

        private void SetDateTime(string name, DateTime value)
        {
            long ticks = value.Ticks;
            this.Set<long>(name, ticks);
        }

        /// <summary>
        /// Csla uses this value as the object's identity; here it is the context path, so fetches
        /// for the same path share an id.
        /// </summary>
        protected override object GetIdValue()
        {
            return _context;
        }

        /// <summary>
        /// RunLocal makes the data portal run DataPortal_Fetch in the calling process rather than
        /// on a remote portal server.
        /// </summary>
        [RunLocal]
        public static OptionsConfig Fetch(params object[] context)
        {
            return DataPortal.Fetch<OptionsConfig>(new Criteria(context));
        }

        /// <summary>
        /// Writes one secure option, treating a missing or null entry as an empty string. Failures
        /// are logged and swallowed, so the rest of the save still runs.
        /// </summary>
        private void StoreStringUserProperty(string name)
        {
            try
            {
				ServiceManager.Get<IConfigurationManager>().SetSecureUserProperty(_context, new PropertyItem(name, Get<string>(name, string.Empty)));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        protected override void DataPortal_Update()
        {
            // With custom colors off, nulling the four colors makes the loop below delete them
            // from the store.
            if (!this.ToolBarBkGrndUseCustom)
            {
                _options["ToolBarBkGrndWhenAvailableBEGIN"] = null;
                _options["ToolBarBkGrndWhenAvailableEND"] = null;
                _options["ToolBarBkGrndWhenDisabledBEGIN"] = null;
                _options["ToolBarBkGrndWhenDisabledEND"] = null;
            }

            foreach(string name in OptionsConfig.SecureUserProperties)
            {
                this.StoreStringUserProperty(name);
            }

            // Every plain entry is written on each save, not only changed ones: null entries are
            // deleted and the rest are set under the context path.
            foreach (var kvp in _options)
            {
                // don't store SecureUserProperties to ConfigurationManager
                if (Array.IndexOf<string>(OptionsConfig.SecureUserProperties, kvp.Key) == -1)
                {
                    if (kvp.Value == null)
                        ServiceManager.Get<IConfigurationManager>().DeleteUserItem(_context, kvp.Key);
                    else
                        ServiceManager.Get<IConfigurationManager>().SetUserProperty(_context, new PropertyItem(kvp.Key, kvp.Value));
                }
            }
            // An exception from a store call in the loop above leaves this event unpublished.
            OptionsChangedEventArgs.Publish(this);
        }

        /// <summary>
        /// Loads one secure option into the map. A null item leaves it absent, so its property
        /// falls back to its default, and errors are logged rather than thrown.
        /// </summary>
        private void FetchUserProperty(string name)
        {
            try
            {
                IPropertyItem item = ServiceManager.Get<IConfigurationManager>().GetSecureUserProperty(_context, name);
                if (item != null)
                {
                    _options.Add(name, item.Value);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        protected override void DataPortal_Fetch(object obj)
        {
            // Secure options are loaded first, so the plain-store loop sees their keys and keeps
            // the secure values. Add throws on a repeated key, so this runs once on a fresh
            // object.
            _context = ((Criteria)obj).Context;

            foreach (string name in OptionsConfig.SecureUserProperties)
            {
                this.FetchUserProperty(name);
            }

            IPropertyContainer container = ServiceManager.Get<IConfigurationManager>().GetUserProperties(_context);
            foreach (IPropertyItem item in container.Items)
            {
                // don't add SecureUserProperties - they were added as SecureUserProperties earlier
                if(!_options.ContainsKey(item.Name))
                {
                    _options.Add(item.Name, item.Value);
                }
            }
        }

        public EngagementEnabled GetEngagementEnabled(string label)
        {
            // The key is "Enable_engagement_" plus label as given, with no lower-casing. A missing
            // or unparsable value reads as True.
            return this.Get<EngagementEnabled>(string.Format("Enable_engagement_{0}", label), EngagementEnabled.True);
        }
    }
}
