/*
 * Provides a WinForms control that captures a document's engagement classification: the engagement
 * type, a period matching that type, a tag, and an editable file name and description.
 * LoadEngagements fetches the engagement definitions for the firm's account into a combo box, and
 * the combo's first item is blank. Changing the selection raises EngagementSelectionChanged, shows
 * the year, month or quarter panel that fits the type, and refreshes the tag suggestions. The file
 * name and description are data-bound to a DocUpload, whose property changes are forwarded as
 * DocumentPropertyChanged. Callers can preselect saved values through the Init* methods once the
 * engagements are loaded, and read the results back through the Selected* properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.FeatureAccounting.UI.Events;

namespace PelvaVio.Client.FeatureAccounting.UI.Panels
{
    public class EngagementPicker : UserControl
    {
        /// <summary>
        /// Created on the first LoadEngagements call and reused by later ones, so the account's
        /// engagement list is requested only once per control.
        /// </summary>
        private AccountNode _accountNode;
        /// <summary>
        /// Engagements offered in the dropdown, sorted by label. Dropdown index i maps to element i
        /// - 1 because item 0 is the blank entry added by EngagementsToList.
        /// </summary>
        private List<EngagementDefinition> _engagements;
        /// <summary>
        /// Every top-level engagement plus every child, whatever its visibility. It is used only to
        /// find a parent's tag suggestions when "None" is picked as the period.
        /// </summary>
        private List<EngagementDefinition> _engagementsUnfiltered;

        private IContainer components;
        private Panel _engagementsPanel;
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private ComboBox _dropdownEngagements;
        private Panel _periodYearPanel;
        private ComboBox _dropdownYear;
        private Panel panel4;
        private Panel panel3;
        private Label label2;
        private Panel panel7;
        private Panel panel8;
        private Panel panel9;
        private Panel panel6;
        private Panel panel5;
        private Label label3;
        private Panel _periodMonthPanel;
        private Panel panel11;
        private Panel panel12;
        private ComboBox _dropdownMonth;
        private Panel panel13;
        private Panel panel14;
        private Panel panel15;
        private Label label6;
        private Panel panel16;
        private Label label4;
        private Panel panel17;
        private Label label5;
        private ComboBox _dropdownMonthYear;
        private Panel _periodYearQuarterPanel;
        private Panel panel18;
        private Panel panel19;
        private ComboBox _dropdownQuarter;
        private Panel panel20;
        private Panel panel21;
        private Panel panel22;
        private Label label7;
        private Panel panel23;
        private Label label8;
        private Panel panel24;
        private Label label9;
        private ComboBox _dropdownQuarterYear;
        private Panel _tagsPanel;
        private Panel panel25;
        private ComboBox _tags;
        private Panel panel26;
        private Label label10;
        private Panel panel10;
        private Panel panel27;
        private Panel panel28;
        private Panel _fileDescPanel;
        private Panel panel30;
        private Panel panel31;
        private NameValuePair _filename;
        private NameValuePair _description;
        private Label label11;
        private Label label12;

        /// <summary>
        /// Raised on every change of the engagement dropdown, before the period panels and tags are
        /// updated. It carries null when the blank first item is selected.
        /// </summary>
        public event EventHandler<EngagementSelectionChangedEventArgs> EngagementSelectionChanged;

        /// <summary>
        /// Event raised when a property of the managed document changes.
        /// </summary>
        public event EventHandler<DocumentPropertyChangedEventArgs> DocumentPropertyChanged;

        /// <summary>
        /// The document file and description being managed
        /// </summary>
        private readonly DocUpload _document = new DocUpload();

        /// <summary>
        /// Dropdown entry for a year, month or quarter. Name is the displayed text and Value is the
        /// bound value, where -1 marks the "None" choice of the month and quarter lists.
        /// </summary>
        internal class PeriodItem
        {
            public string Name { get; private set; }
            public int Value { get; private set; }
            public PeriodItem(string name, int value)
            {
                Name = name;
                Value = value;
            }
        }

        /// <summary>
        /// Encapsulates engagement period of a certain engagement type.
        /// </summary>
        public class EngagementPeriod
        {
            /// <summary>
            /// Each part holds combo-box values as text. Month is two digits (3 becomes "03",
            /// "None" becomes "-01"), Quarter is "1" to "4" or "-1", and a part that does not apply
            /// to the engagement's period type is empty.
            /// </summary>
            public string Year { get; set; }
            public string Month { get; set; }
            public string Quarter { get; set; }

            public EngagementPeriod(string year, string month, string quarter)
            {
                Year = year;
                Month = month;
                Quarter = quarter;
            }
        }

        /// <summary>
        /// The firm object implementation.
        /// </summary>
        public FirmEntity Firm { get; set; }

        /// <summary>
        /// The client object implementation.
        /// </summary>
        public ClientEntity Client { get; set; }

        /// <summary>
        /// Gets the currently selected engagement definition, or null if none is selected
        /// </summary>
        public EngagementDefinition SelectedEngagementType
        {
            // Recomputed on each read from the dropdown index, so it always reflects the current
            // selection.
            get { return GetSelectedEngagementType(); }
        }

        /// <summary>
        /// Gets the selected or typed tag
        /// </summary>
        public string SelectedTag
        {
            // Typed text is returned when no suggestion is selected, so a new tag can be entered
            // freely.
            get { return GetSelectedTag(); }
        }

        /// <summary>
        /// Gets the selected period of the current engagement
        /// </summary>
        public EngagementPeriod SelectedPeriod
        {
            // Builds a new EngagementPeriod on each read from whichever period combos match the
            // selected engagement type.
            get { return GetSelectedPeriod(); }
        }

        /// <summary>
        /// Null until LoadEngagements has run with a Firm set.
        /// </summary>
        public IEnumerable<EngagementDefinition> Engagments
        {
            get { return _engagements; }
        }

        public IEnumerable<EngagementDefinition> EngagmentsUnfiltered
        {
            get { return _engagementsUnfiltered; }
        }

        /// <summary>
        /// Index 0 is the blank item and -1 is no selection, so both return null. Any other index
        /// is shifted down by one into _engagements.
        /// </summary>
        public EngagementDefinition GetSelectedEngagementType()
        {
            if (_dropdownEngagements.SelectedIndex > 0)
            {
                return _engagements[_dropdownEngagements.SelectedIndex - 1];
            }
            return null;
        }

        /// <summary>
        /// Reads and writes go to the bound DocUpload rather than to the text box, and the binding
        /// carries the value to the displayed field.
        /// </summary>
        public string FileName
        {
            get { return _document.Name; }
            set { _document.Name = value; }
        }

        public string FileDescription
        {
            get { return _document.Description; }
            set { _document.Description = value; }
        }

        /// <summary>
        /// Initializes the form with default settings
        /// </summary>
        public EngagementPicker(string filename)
        {
            // The order matters. The layout must exist before panels are hidden, and the period
            // lists must be bound before any engagement can be shown.
            InitializeComponent();

            HidePeriodPanels();
            InitPeriodDropDowns();
            EnableEngagementSelector(false);

            //Fix height to accommodate all the engagement parameters
            MaximumSize = new Size(415, 320);
            // These values replace the size limits set in InitializeComponent, because the
            // constructor runs after it.
            MinimumSize = new Size(415, 300);

            //Bind the document properties to captioned textbox controls
            _filename.DataBindings.Add(new Binding("Value", _document, "Name", true));
            // The bindings are added before the name is assigned below, so the initial file name
            // reaches the text box through the binding.
            _description.DataBindings.Add(new Binding("Value", _document, "Description", true));

            //Initialize the filename and description
            _document.Name = System.IO.Path.GetFileName(filename);
            _document.DocumentUri = "http://";

            // The handler is attached only after the name and URI have been set, so those initial
            // assignments are not forwarded as DocumentPropertyChanged.
            _document.PropertyChanged += DocumentOnPropertyChanged;
            // Filename
            _filename.Enabled = false;
            // This overrides the designer's ReadOnly = true. The field stays disabled until an
            // engagement is chosen in DropdownEngagementsOnSelectedIndexChanged.
            _filename.ReadOnly = false;
            _filename.LabelSize = 20;
            // A blank label with a small width leaves room for the value box, because the visible
            // caption comes from label11.
            _filename.Label = " ";
            _filename.ValueControl.KeyDown += FileNameOnKeyDown;
            _filename.ValueControl.Margin = new Padding(0,0,10,0);
            // Description
            _document.Description = String.Empty;
            _description.Enabled = false;
            _description.ReadOnly = false;
            _description.LabelSize = 20;
            _description.Label = " ";
            _description.ValueControl.KeyDown += FileDescriptionOnKeyDown;

          
            // Tags
            _tags.Visible = true;

            // Listen to change engagement selection events
            _dropdownEngagements.SelectedIndexChanged += DropdownEngagementsOnSelectedIndexChanged;
            //Listen to quarter and month changed events
            _dropdownQuarter.SelectedIndexChanged += _dropdownQuarter_SelectedIndexChanged;
            // These handlers are attached after InitPeriodDropDowns has bound the month and
            // quarter lists, so that binding does not trigger SetTagSuggestions while no
            // engagement exists.
            _dropdownMonth.SelectedIndexChanged += _dropdownMonth_SelectedIndexChanged;
            TabIndex = 4;
        }

        /// <summary>
        /// Forwards any DocUpload property change as a DocumentPropertyChanged event with empty
        /// arguments, passing the document as sender.
        /// </summary>
        private void DocumentOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (DocumentPropertyChanged != null)
            {
                DocumentPropertyChanged(sender, new DocumentPropertyChangedEventArgs());
            }
        }

        /// <summary>
        /// Shift and Space return at once, so shifted keys such as Shift+Home keep the text box's
        /// own behaviour. Only Home and End are acted on, by placing the caret at the start or end
        /// of the file name text.
        /// </summary>
        private void FileNameOnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            // Some characters should not stop event propagation
            // [capitals, space, number]
            if (keyEventArgs.Shift || keyEventArgs.KeyCode == Keys.Space)
            {
                return;
            }
            // Prevent the 'Home' and 'End' keys from propagating
            if (keyEventArgs.KeyCode != Keys.Home && keyEventArgs.KeyCode != Keys.End)
                return;
            if (keyEventArgs.KeyCode == Keys.Home)
                (_filename.ValueControl as TextBox).Select(0, 0);

            if (keyEventArgs.KeyCode == Keys.End)
                (_filename.ValueControl as TextBox).Select((_filename.ValueControl as TextBox).TextLength, 0);
        }

        /// <summary>
        /// Works the same way as FileNameOnKeyDown, but on the description text box.
        /// </summary>
        private void FileDescriptionOnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
          
            // Some characters should not stop event propagation
            // [capitals, space, number]
            if (keyEventArgs.Shift || keyEventArgs.KeyCode == Keys.Space)
            {
                return;
            }

            // Prevent the 'Home' and 'End' keys from propagating
            if (keyEventArgs.KeyCode != Keys.Home && keyEventArgs.KeyCode != Keys.End)
                return;
            if (keyEventArgs.KeyCode == Keys.Home)
                (_description.ValueControl as TextBox).Select(0, 0);

            if (keyEventArgs.KeyCode == Keys.End)
                (_description.ValueControl as TextBox).Select((_description.ValueControl as TextBox).TextLength, 0);
        }

        /// <summary>
        /// A change between a month and "None" can switch the tag suggestions to those of the
        /// parent engagement, so they are rebuilt.
        /// </summary>
        private void _dropdownMonth_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTagSuggestions();
        }

        /// <summary>
        /// Same reason as for the month: picking quarter "None" uses the parent's tag suggestions.
        /// </summary>
        private void _dropdownQuarter_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTagSuggestions();
        }

        /// <summary>
        /// Enables or disables the engagement selector and shows or hides the period panels accordingly
        /// </summary>
        public void EnableEngagementSelector(bool enabled)
        {
            // The engagement combo and the tag combo are enabled or disabled together.
            _dropdownEngagements.Enabled = enabled;
            _tags.Enabled = enabled;
            if (!enabled)
            {
                // When disabled, every period panel is hidden, whatever the current selection.
                HidePeriodPanels(); 
                return;
            }

            SetPeriodPanelDisplay();
        }

        /// <summary>
        /// Utility function to hide the period (year, month and quarter) panels
        /// </summary>
        private void HidePeriodPanels()
        {
            _periodMonthPanel.Visible = false;
            _periodYearPanel.Visible = false;
            _periodYearQuarterPanel.Visible = false;
        }

        /// <summary>
        /// Loads the list of engagments with their respective information
        /// </summary>
        public void LoadEngagements()
        {
            // The panels are hidden first so that a call without a Firm still leaves no stale
            // period panel showing.
            HidePeriodPanels();

            if (Firm == null)
                return;

            // The account name is used as the account id for the AccountNode request.
            var accountId = Firm.Account.Name;
            if (string.IsNullOrEmpty(accountId))
                throw new Exception("accountId is required");

            // Both lists are replaced on every load rather than appended to, so repeated loads do
            // not duplicate entries.
            _engagements = new List<EngagementDefinition>();
            _engagementsUnfiltered = new List<EngagementDefinition>();

            //Only request data if needed
            if (null == _accountNode)
            {
                _accountNode = new AccountNode(Connection, accountId);
            }
            // The filtered list drops top-level engagements that are not marked
            // SuggestedClientVisibility, while the unfiltered list keeps them for the parent
            // lookups in SetTagSuggestions.
            _engagements.AddRange(FlattenEngagementList(_accountNode.EngagementsList, true));
            _engagementsUnfiltered.AddRange(FlattenEngagementList(_accountNode.EngagementsList, false ));

            // Binding the items rebuilds the combo contents. The blank first item keeps the combo
            // indices one ahead of _engagements.
            _dropdownEngagements.DataSource = EngagementsToList();
            _dropdownEngagements.DisplayMember = "Alias";
            _dropdownEngagements.ValueMember = "ApiName";
            // Resets the selection to the blank item, so the period panels stay hidden and the
            // name and description start disabled.
            _dropdownEngagements.SelectedIndex = 0;
            _document.Description = String.Empty;
        }

        /// <summary>
        /// Gets the top level engagements together with their direct children, ordered by label
        /// </summary>
        /// <param name="engagementsList"></param>
        /// <returns></returns>
        private IEnumerable<EngagementDefinition> FlattenEngagementList(List<EngagementDefinition> engagementsList, bool filterParents)
        {
            // The list is read from the cached _accountNode.
            var topLevelEngagements = _accountNode.EngagementsList;
            var allEngagements = new List<EngagementDefinition>();

            foreach (var eng in topLevelEngagements)
            {
                // With filterParents true, a top-level engagement is kept only when
                // SuggestedClientVisibility is set. Its children are added either way.
                if (!filterParents || eng.SuggestedClientVisibility )
                    allEngagements.Add(eng);

                allEngagements.AddRange(eng.Children);
            }

            // The result is sorted by Label across all levels, so children are mixed with parents.
            // For example, parents "Tax" and "Audit" with child "Payroll" come out as Audit,
            // Payroll, Tax.
            return allEngagements.OrderBy(x => x.Label);
        }

        /// <summary>
        /// Event called when user changes the engagement selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void DropdownEngagementsOnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            //Raise changed events
            if (EngagementSelectionChanged != null)
            {
                EngagementSelectionChanged(this, 
                    new EngagementSelectionChangedEventArgs(_dropdownEngagements.SelectedIndex <= 0 
                        ? null
                        : _engagements[_dropdownEngagements.SelectedIndex - 1]));
            }

            // Index 0 or -1 means no engagement. The tag list must lose its DataSource before
            // Items.Clear, because WinForms refuses to modify Items while a DataSource is set.
            if (_dropdownEngagements.SelectedIndex <= 0) // Select 'null' engagment
            {
                _tags.DataSource = null;
                _tags.DataBindings.Clear();
                _tags.Items.Clear();

                SetPeriodPanelDisplay();
                _filename.Enabled = false;
                _description.Enabled = false;
            }
            else
            {
                // The name and description become editable only once a real engagement is chosen.
                _filename.Enabled = true;
                _description.Enabled = true;
                SetPeriodPanelDisplay();
                // Tags are refreshed after the period panel is set up, because SetTagSuggestions
                // reads the preselected period to decide between the engagement's own tags and its
                // parent's.
                SetTagSuggestions();
                _description.Invalidate();
            }
        }

        /// <summary>
        /// Internal class to bind engagements to the dropdown
        /// </summary>
        internal class EngagementItem
        {
            /// <summary>
            /// Used as the combo's ValueMember. InitEngagementType matches on it.
            /// </summary>
            public string ApiName { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Used as the combo's DisplayMember and filled from the definition's Label.
            /// </summary>
            public string Alias { get; set; }

            public EngagementItem(string apiName, string name, string alias)
            {
                ApiName = apiName;
                Name = name;
                Alias = alias;
            }
        }

        /// <summary>
        /// Utility function to convert an internal list to a usable one for the engagement combo box
        /// </summary>
        /// <returns></returns>
        private List<EngagementItem> EngagementsToList()
        {
            // The empty first entry stands for "no engagement". Every index lookup into
            // _engagements subtracts one to step over it.
            var list = new List<EngagementItem>() { new EngagementItem(string.Empty, string.Empty, string.Empty) };

            foreach (var engagementDefinition in _engagements)
            {
                var item = new EngagementItem(engagementDefinition.ApiName, engagementDefinition.Name, engagementDefinition.Label);
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Establishes the link to the service
        /// </summary>
        private static RestConnection Connection
        {
            get
            {
                try
                {
                    // A new connection is built on each access. If getting the HTTP REST service
                    // throws, the parameterless RestConnection is used instead.
                    return new RestConnection(ServiceManager.Get<IHttpRestService>());
                }
                catch
                {
                    return new RestConnection();
                }
            }
        }

        /// <summary>
        /// Init the three flavors of period dropdown lists to default values. These will be preselected later to provide user
        /// some place to start, but these values will be changed by user.
        /// </summary>
        private void InitPeriodDropDowns()
        {
            //YEARS
            var periodYearItems = new List<PeriodItem>();
            // Covers ten years back through next year, inclusive: 12 entries, with the current
            // year eleventh.
            for (int i = DateTime.Now.Year - 10; i <= DateTime.Now.Year + 1; i++)
            {
                // Value holds the numeric year, which is what SetPeriodPanelDisplay assigns
                // through SelectedValue.
                periodYearItems.Add(new PeriodItem(i.ToString(CultureInfo.InvariantCulture), i));
            }

            //MONTHS
            var periodMonthItems = new List<PeriodItem>();
            // "None" uses -1 so it can never collide with a real month, 1 to 12.
            periodMonthItems.Add(new PeriodItem("None", -1));
            for (int i = 1; i < 13; i++)
            {
                periodMonthItems.Add(new PeriodItem(GetMonthLabel(i), i));
            }

            //QUARTERS
            var periodQuarterItems = new List<PeriodItem>();
            // "None" uses -1 here too, next to quarters 1 to 4.
            periodQuarterItems.Add(new PeriodItem("None", -1));
            for (int i = 1; i < 5; i++)
            {
                periodQuarterItems.Add(new PeriodItem(GetQuarterLabel(i), i));
            }

            // PERIOD PANEL
            _dropdownYear.DataBindings.Clear();
            // The same year list instance is the DataSource of all three year combos.
            _dropdownYear.DataSource = periodYearItems;
            _dropdownYear.DisplayMember = "Name";
            _dropdownYear.ValueMember = "Value";
            // MONTH PANEL
            _dropdownMonthYear.DataBindings.Clear();
            _dropdownMonthYear.DataSource = periodYearItems;
            _dropdownMonthYear.DisplayMember = "Name";
            _dropdownMonthYear.ValueMember = "Value";
            // QUARTER PANEL
            _dropdownQuarterYear.DataBindings.Clear();
            _dropdownQuarterYear.DataSource = periodYearItems;
            _dropdownQuarterYear.DisplayMember = "Name";
            _dropdownQuarterYear.ValueMember = "Value";

            //MONTH
            _dropdownMonth.DataBindings.Clear();
            _dropdownMonth.DataSource = periodMonthItems;
            _dropdownMonth.DisplayMember = "Name";
            _dropdownMonth.ValueMember = "Value";
            //QUARTER
            _dropdownQuarter.DataBindings.Clear();
            _dropdownQuarter.DataSource = periodQuarterItems;
            _dropdownQuarter.DisplayMember = "Name";
            _dropdownQuarter.ValueMember = "Value";
        }


        /// <summary>
        /// Gets corresponding index text equivalent to months
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private static string GetMonthLabel(int i)
        {
            // Any value outside 1 to 12 gives an empty label. InitPeriodDropDowns passes only 1 to
            // 12.
            switch (i)
            {
                case 1:
                    return "January";
                case 2:
                    return "February";
                case 3:
                    return "March";
                case 4:
                    return "April";
                case 5:
                    return "May";
                case 6:
                    return "June";
                case 7:
                    return "July";
                case 8:
                    return "August";
                case 9:
                    return "September";
                case 10:
                    return "October";
                case 11:
                    return "November";
                case 12:
                    return "December";
            }
            return "";
        }

        /// <summary>
        /// Gets corresponding index text equivalent to quarters
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>        
        private static string GetQuarterLabel(int i)
        {
            // Any value outside 1 to 4 gives an empty label. InitPeriodDropDowns passes only 1 to
            // 4.
            switch (i)
            {
                case 1:
                    return "Q1";
                case 2:
                    return "Q2";
                case 3:
                    return "Q3";
                case 4:
                    return "Q4";
            }
            return "";
        }



        /// <summary>
        /// Shows the period panel matching the currently selected engagement type and preselects its values
        /// </summary>
        private void SetPeriodPanelDisplay()
        {
            // With no engagement, all period panels are hidden and focus returns to the control
            // itself.
            if (_dropdownEngagements.SelectedIndex <= 0) // Select 'null' engagment
            {
                _periodYearPanel.Visible = false;
                _periodMonthPanel.Visible = false;
                _periodYearQuarterPanel.Visible = false;
                Focus();
            }
            else
            {
                // The Is*Engagement checks run in the order annual, monthly, quarterly, and the
                // first match shows its panel and returns.
                var engDef = _engagements[_dropdownEngagements.SelectedIndex - 1];
                if (engDef.IsAnnualEngagement())
                {
                    // NOTE: Preselect the value for current year for tax engagements, if applicable
                    _periodYearPanel.Visible = true;
                    _periodYearPanel.Focus();
                    _periodMonthPanel.Visible = false;
                    _periodYearQuarterPanel.Visible = false;

                    // Tax engagements default to the year of the date ten months back. A date in
                    // March gives May of the previous year, while dates in November or December
                    // stay in the current year. Other types default to the current year.
                    _dropdownYear.SelectedValue = engDef.IsTaxEngagement() ? DateTime.Today.AddMonths(-10).Year : DateTime.Now.Year;
                    return;
                }

                if (engDef.IsMonthlyEngagement())
                {
                    // NOTE: Preselect the value for current year and current month
                    _periodMonthPanel.Visible = true;
                    _periodMonthPanel.Focus();
                    // Preselects the current month. Because the month handler is attached, this
                    // also rebuilds the tag suggestions.
                    _dropdownMonth.SelectedValue = DateTime.Now.Month;
                    _periodYearPanel.Visible = false;
                    _periodYearQuarterPanel.Visible = false;
                    // The same ten-month rule for tax engagements applies to the month panel's
                    // year.
                    _dropdownMonthYear.SelectedValue = engDef.IsTaxEngagement() ? DateTime.Today.AddMonths(-10).Year : DateTime.Now.Year;
                    return;
                }

                if (engDef.IsQaurterlyEngagement())
                {
                    // NOTE:  Preselect the value for current year, current quarter
                    _periodYearQuarterPanel.Visible = true;
                    _periodYearQuarterPanel.Focus();
                    _periodYearPanel.Visible = false;
                    _periodMonthPanel.Visible = false;
                   
                    // The same ten-month rule for tax engagements applies to the quarter panel's
                    // year.
                    _dropdownQuarterYear.SelectedValue = engDef.IsTaxEngagement() ? DateTime.Today.AddMonths(-10).Year : DateTime.Now.Year; 
                    // Preselects the current quarter, which again triggers SetTagSuggestions
                    // through the quarter handler.
                    _dropdownQuarter.SelectedValue = GetQuarter(DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Utility function to get quarter based off a date time object
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private static int GetQuarter(DateTime dateTime)
        {
            int month = dateTime.Month;
            // Integer division groups months in threes. Month 1 gives 0/3 + 1 = 1, month 8 gives
            // 7/3 + 1 = 3, and month 12 gives 11/3 + 1 = 4.
            return (month - 1)/3 + 1;
        }

        /// <summary>
        /// Updates the tag suggestions for the selected engagement. If a monthly or quarterly engagement is selected
        /// and "None" is picked as its period, the tag suggestions of its parent engagement are used instead.
        /// </summary>
        private void SetTagSuggestions()
        {
            //If no selected engagement, do nothing and exit
            if(null == SelectedEngagementType)
            {
                return;
            }

            // By default the selected engagement's own suggestions are shown.
            var tagDef = SelectedEngagementType;

            // Get engagement period type
            var engPeriod = GetEngagementPeriodType(SelectedEngagementType);

            // Check if period type is monthly or quarterly
            if (engPeriod == EngagementPeriodType.Monthly || engPeriod == EngagementPeriodType.Quarterly)
            {
                // Get period value
                var periodValue = GetSelectedPeriodValue(SelectedEngagementType, SelectedPeriod);

                // The period value is compared numerically, so a month "-01" and a quarter "-1"
                // both read as -1, meaning "None".
                if (!string.IsNullOrEmpty(periodValue) && int.Parse(periodValue) == -1)
                {
                    //Set tag suggestion from parent
                    tagDef = EngagmentsUnfiltered.FirstOrDefault(x => x.Name == SelectedEngagementType.ParentName);
                }
            }

            // Display and refresh tags
            _tags.DataBindings.Clear();
            // The TagSuggestions entries expose Label for display and Value for the stored tag,
            // which GetSelectedTag returns.
            _tags.DataSource = tagDef.TagSuggestions;
            _tags.DisplayMember = "Label";
            _tags.ValueMember = "Value";
            // Clearing the selection leaves the tag box empty, so the user must pick or type a
            // tag.
            _tags.SelectedIndex = -1;
        }

        /// <summary>
        /// Utility function to get the corresponding selected period value of an engagement definition object from an engagement period object
        /// </summary>
        /// <param name="engDef"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        public static string GetSelectedPeriodValue(EngagementDefinition engDef, EngagementPeriod period)
        {
            // Branches on the definition's Period property rather than on the Is*Engagement
            // checks. An unmatched type gives an empty string.
            if (engDef.Period == EngagementPeriodType.Annual)
            {
                return period.Year;
            }
            if (engDef.Period == EngagementPeriodType.Monthly)
            {
                return period.Month;
            }
            if (engDef.Period == EngagementPeriodType.Quarterly)
            {
                return period.Quarter;
            }

            return string.Empty;
        }

        /// <summary>
        /// Utility function to get corresponding period type name of engagement technical/api name
        /// </summary>
        /// <param name="engDef"></param>
        /// <returns></returns>
        public static EngagementPeriodType GetEngagementPeriodType(EngagementDefinition engDef)
        {
            // Maps the Is*Engagement checks to an EngagementPeriodType in the order annual,
            // monthly, quarterly, and falls back to None.
            var engPeriod = EngagementPeriodType.None;

            if (engDef.IsAnnualEngagement())
            {
                engPeriod = EngagementPeriodType.Annual;
            }
            else if (engDef.IsMonthlyEngagement())
            {
                engPeriod = EngagementPeriodType.Monthly;
            }
            else if (engDef.IsQaurterlyEngagement())
            {
                engPeriod = EngagementPeriodType.Quarterly;
            }
             
            return engPeriod;
        }

        /// <summary>
        /// Gets the validity of the document
        /// </summary>
        public bool DocumentIsValid
        {
            get { return _document.IsValid; }
        }

        private string GetSelectedTag()
        {
            // With suggestions present and one selected, its bound Value is returned. Otherwise
            // the text typed in the combo is returned.
            if (_tags.Items.Count > 0)
            {
                if (_tags.SelectedIndex < 0)
                {
                    return _tags.Text;
                }

                return _tags.SelectedValue.ToString();
            }

            return _tags.Text;
        }

        /// <summary>
        /// Gets corresponding selected period. Value will depend on the current selected engagement. It calculates
        /// the selected period from active period panel.
        /// </summary>
        /// <returns></returns>
        private EngagementPeriod GetSelectedPeriod()
        {
            // Only index 0 counts as "no engagement" here, and all three parts come back empty.
            if (_dropdownEngagements.SelectedIndex == 0) // Select 'null' engagment
            {
                return new EngagementPeriod(string.Empty, string.Empty, string.Empty);
            }
            
            string year = string.Empty;
            string month = string.Empty;
            string quarter = string.Empty;

            var engDef = _engagements[_dropdownEngagements.SelectedIndex - 1];
            // Three independent checks are made. If a type matched more than one, the last match
            // would set the returned values.
            if (engDef.IsAnnualEngagement())
            {
                year = _dropdownYear.SelectedValue.ToString();
                month = string.Empty;
                quarter = string.Empty;
            }

            if (engDef.IsMonthlyEngagement())
            {
                year = _dropdownMonthYear.SelectedValue.ToString();
                // The month value is parsed back to an int and padded to two digits: 3 becomes
                // "03", and "None" (-1) becomes "-01".
                month = int.Parse(_dropdownMonth.SelectedValue.ToString()).ToString("00");
                quarter = string.Empty;
            }

            if (engDef.IsQaurterlyEngagement())
            {
                year = _dropdownQuarterYear.SelectedValue.ToString();
                month = string.Empty;
                // The quarter stays unpadded: "3", or "-1" for "None".
                quarter = _dropdownQuarter.SelectedValue.ToString();
            }

            return new EngagementPeriod(year, month, quarter);
        }

        /// <summary>
        /// Gives focus to the period panel matching the selected engagement type.
        /// </summary>
        public void FocusEngagementsPeriod()
        {
            // Without a selected engagement no panel is focused.
            var engDef = GetSelectedEngagementType();

            if(engDef == null)
                return;

            // Give focus to the right period panel
            if (engDef.IsAnnualEngagement())
            {
                // Focuses the year combo of the panel that SetPeriodPanelDisplay shows for this
                // type.
                FocusPeriodYear();
            }

            if (engDef.IsMonthlyEngagement())
            {
                FocusPeriodMonthYear();
            }

            if (engDef.IsQaurterlyEngagement())
            {
                FocusPeriodQuarterYear();
            }
        }

        /// <summary>
        /// Focus to engagements dropdown
        /// </summary>
        public void FocusOnEngagements()
        {
            _dropdownEngagements.Focus();
        }

        /// <summary>
        /// Focus to year dropdown of period panel
        /// </summary>
        private void FocusPeriodYear()
        {
            _dropdownYear.Focus();
        }

        /// <summary>
        /// Focus to year dropdown of month panel
        /// </summary>
        private void FocusPeriodMonthYear()
        {
            _dropdownMonthYear.Focus();
        }

        /// <summary>
        /// Focus to year dropdown of quarter panel
        /// </summary>
        private void FocusPeriodQuarterYear()
        {
            _dropdownQuarterYear.Focus();
        }

        /// <summary>
        /// Focus on the tags
        /// </summary>
        public void FocusOnTags()
        {
            _tags.Focus();
        }

        /// <summary>
        /// Focus on the filename
        /// </summary>
        public void FocusOnFilename()
        {
            _filename.Focus();
        }

        /// <summary>
        /// Focus on the file description
        /// </summary>
        public void FocusOnFileDescription()
        {
            _description.Focus();
        }

        /// <summary>
        /// Init engagement type based on passed technical name/api. Normally intended to preselect the engagement type on load.
        /// </summary>
        /// <param name="engagementType"></param>
        public void InitEngagementType(string engagementType)
        {
            // Meant to be called after LoadEngagements, because it searches the bound
            // EngagementItem list by ApiName.
            if (engagementType.IsNullOrEmpty()) return;

            try
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which updates the panels,
                // tags and fields exactly as a user selection would.
                _dropdownEngagements.SelectedIndex =
                    _dropdownEngagements.Items.IndexOf(
                        _dropdownEngagements.Items.OfType<EngagementItem>().FirstOrDefault(x => x.ApiName == engagementType));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Init tag selection based on passed tag. Normally intended to preselect the tag on load.
        /// </summary>
        /// <param name="tag"></param>
        public void InitTagSelection(string tag)
        {
            // An empty tag leaves the current tag selection as it is.
            if (tag.IsNullOrEmpty())
                return;

            try
            {
                // Matches the tag against the Value of the current suggestions, which exist only
                // after an engagement has been selected.
                _tags.SelectedIndex =
                    _tags.Items.IndexOf(
                        _tags.Items.OfType<EngagementDefinition.NameValuePair>()
                            .FirstOrDefault(x => x.Value == tag));

                if (_tags.SelectedIndex == -1)
                {
                    // A tag with no matching suggestion is shown as typed text, which
                    // GetSelectedTag then returns.
                    _tags.Text = tag;
                }
            }
            catch
            {
                //If can't find the tag it means user type an non-existing tag
                _tags.Text = tag;
            }
        }

        /// <summary>
        /// Init file description based on passed fileDescription. Normally intended to preselect the fileDescription on load.
        /// </summary>
        /// <param name="fileDescription"></param>
        public void InitFileDescription(string fileDescription)
        {
            // Goes through the document so the bound description box updates and
            // DocumentPropertyChanged can be raised.
            _document.Description = fileDescription;
        }

        /// <summary>
        /// Init engagment period (flavored per type) based on passed values. Normally intended to preselect the values on load.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="quarter"></param>
        public void InitEngagementPeriod(string year, string month, string quarter)
        {
            // Without a year, nothing is preselected.
            if (year.IsNullOrEmpty())
                return;

            // Check for no monthly or quarterly - meaning an annual engagement type
            if (month.IsNullOrEmpty() && quarter.IsNullOrEmpty())
            {
                // An empty month and quarter mean an annual period, so only the plain year combo
                // is set.
                _dropdownYear.SelectedIndex =
                    _dropdownYear.Items.IndexOf(
                        _dropdownYear.Items.OfType<PeriodItem>().FirstOrDefault(x => x.Value == int.Parse(year)));
            }

            // Check for monthly period type
            if (!year.IsNullOrEmpty() && !month.IsNullOrEmpty())
            {
                // A given month sets the month panel. Values written by GetSelectedPeriod parse
                // back correctly: "03" gives 3 and "-01" gives -1, the "None" entry.
                _dropdownMonthYear.SelectedIndex =
                    _dropdownMonthYear.Items.IndexOf(
                        _dropdownMonthYear.Items.OfType<PeriodItem>().FirstOrDefault(x => x.Value == int.Parse(year)));
                
                _dropdownMonth.SelectedIndex =
                    _dropdownMonth.Items.IndexOf(
                        _dropdownMonth.Items.OfType<PeriodItem>().FirstOrDefault(x => x.Value == int.Parse(month)));
            }

            // Check for quarterly period type
            if (!year.IsNullOrEmpty() && !quarter.IsNullOrEmpty())
            {
                // A given quarter sets the quarter panel and its year. Its change event refreshes
                // the tag suggestions.
                _dropdownQuarterYear.SelectedIndex =
                    _dropdownQuarterYear.Items.IndexOf(
                        _dropdownQuarterYear.Items.OfType<PeriodItem>().FirstOrDefault(x => x.Value == int.Parse(year)));

                _dropdownQuarter.SelectedIndex =
                    _dropdownQuarter.Items.IndexOf(
                        _dropdownQuarter.Items.OfType<PeriodItem>().FirstOrDefault(x => x.Value == int.Parse(quarter)));
            }
        }

        /// <summary>
        /// Disposes the designer's component container, if one exists, before the base control
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from Top-docked panels. WinForms docks the last-added control first,
        /// so _engagementsPanel, added last, sits at the top and _fileDescPanel, added first, sits
        /// at the bottom. The designer values, such as the "Test" field values, the "Label"
        /// captions and the size limits, are replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            _engagementsPanel = new Panel();
            panel2 = new Panel();
            _dropdownEngagements = new ComboBox();
            panel1 = new Panel();
            label1 = new Label();
            _periodYearPanel = new Panel();
            panel7 = new Panel();
            panel8 = new Panel();
            panel9 = new Panel();
            _dropdownYear = new ComboBox();
            panel4 = new Panel();
            panel6 = new Panel();
            panel5 = new Panel();
            label3 = new Label();
            panel3 = new Panel();
            label2 = new Label();
            _periodMonthPanel = new Panel();
            panel11 = new Panel();
            panel12 = new Panel();
            _dropdownMonth = new ComboBox();
            panel13 = new Panel();
            _dropdownMonthYear = new ComboBox();
            panel14 = new Panel();
            panel15 = new Panel();
            label6 = new Label();
            panel16 = new Panel();
            label4 = new Label();
            panel17 = new Panel();
            label5 = new Label();
            _periodYearQuarterPanel = new Panel();
            panel18 = new Panel();
            panel19 = new Panel();
            _dropdownQuarter = new ComboBox();
            panel20 = new Panel();
            _dropdownQuarterYear = new ComboBox();
            panel21 = new Panel();
            panel22 = new Panel();
            label7 = new Label();
            panel23 = new Panel();
            label8 = new Label();
            panel24 = new Panel();
            label9 = new Label();
            _tagsPanel = new Panel();
            panel25 = new Panel();
            _tags = new ComboBox();
            panel26 = new Panel();
            label10 = new Label();
            panel10 = new Panel();
            panel27 = new Panel();
            _filename = new NameValuePair();
            panel28 = new Panel();
            label11 = new Label();
            _fileDescPanel = new Panel();
            panel30 = new Panel();
            _description = new NameValuePair();
            panel31 = new Panel();
            label12 = new Label();
            _engagementsPanel.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            _periodYearPanel.SuspendLayout();
            panel7.SuspendLayout();
            panel9.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();
            panel3.SuspendLayout();
            _periodMonthPanel.SuspendLayout();
            panel11.SuspendLayout();
            panel12.SuspendLayout();
            panel13.SuspendLayout();
            panel14.SuspendLayout();
            panel15.SuspendLayout();
            panel16.SuspendLayout();
            panel17.SuspendLayout();
            _periodYearQuarterPanel.SuspendLayout();
            panel18.SuspendLayout();
            panel19.SuspendLayout();
            panel20.SuspendLayout();
            panel21.SuspendLayout();
            panel22.SuspendLayout();
            panel23.SuspendLayout();
            panel24.SuspendLayout();
            _tagsPanel.SuspendLayout();
            panel25.SuspendLayout();
            panel26.SuspendLayout();
            panel10.SuspendLayout();
            panel27.SuspendLayout();
            panel28.SuspendLayout();
            _fileDescPanel.SuspendLayout();
            panel30.SuspendLayout();
            panel31.SuspendLayout();
            SuspendLayout();
            // 
            // _engagementsPanel
            // 
            _engagementsPanel.Controls.Add(panel2);
            _engagementsPanel.Controls.Add(panel1);
            _engagementsPanel.Dock = DockStyle.Top;
            _engagementsPanel.Location = new Point(5, 5);
            _engagementsPanel.MaximumSize = new Size(0, 56);
            _engagementsPanel.Name = "_engagementsPanel";
            _engagementsPanel.Padding = new Padding(20, 0, 0, 0);
            _engagementsPanel.Size = new Size(405, 56);
            _engagementsPanel.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(_dropdownEngagements);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(20, 28);
            panel2.MaximumSize = new Size(0, 28);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(3, 0, 0, 0);
            panel2.Size = new Size(385, 28);
            panel2.TabIndex = 1;
            // 
            // _dropdownEngagements
            // 
            _dropdownEngagements.Dock = DockStyle.Fill;
            _dropdownEngagements.DropDownStyle = ComboBoxStyle.DropDownList;
            _dropdownEngagements.FormattingEnabled = true;
            _dropdownEngagements.Location = new Point(3, 0);
            _dropdownEngagements.Margin = new Padding(0);
            _dropdownEngagements.MaxDropDownItems = 100;
            _dropdownEngagements.Name = "_dropdownEngagements";
            _dropdownEngagements.Size = new Size(382, 21);
            _dropdownEngagements.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(20, 0);
            panel1.MaximumSize = new Size(0, 28);
            panel1.Name = "panel1";
            panel1.Size = new Size(385, 28);
            panel1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Bottom;
            label1.Location = new Point(0, 10);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Padding = new Padding(0, 0, 0, 5);
            label1.Size = new Size(122, 18);
            label1.TabIndex = 0;
            label1.Text = "Select &engagement type";
            // 
            // _periodYearPanel
            // 
            _periodYearPanel.Controls.Add(panel7);
            _periodYearPanel.Controls.Add(panel4);
            _periodYearPanel.Controls.Add(panel3);
            _periodYearPanel.Dock = DockStyle.Top;
            _periodYearPanel.Location = new Point(5, 61);
            _periodYearPanel.Name = "_periodYearPanel";
            _periodYearPanel.Padding = new Padding(20, 0, 0, 0);
            _periodYearPanel.Size = new Size(405, 78);
            _periodYearPanel.TabIndex = 1;
            // 
            // panel7
            // 
            panel7.Controls.Add(panel8);
            panel7.Controls.Add(panel9);
            panel7.Dock = DockStyle.Fill;
            panel7.Location = new Point(20, 56);
            panel7.Name = "panel7";
            panel7.Size = new Size(385, 22);
            panel7.TabIndex = 3;
            // 
            // panel8
            // 
            panel8.Dock = DockStyle.Left;
            panel8.Location = new Point(108, 0);
            panel8.Name = "panel8";
            panel8.Size = new Size(108, 22);
            panel8.TabIndex = 3;
            // 
            // panel9
            // 
            panel9.Controls.Add(_dropdownYear);
            panel9.Dock = DockStyle.Left;
            panel9.Location = new Point(0, 0);
            panel9.Name = "panel9";
            panel9.Padding = new Padding(3, 0, 0, 0);
            panel9.Size = new Size(108, 22);
            panel9.TabIndex = 2;
            // 
            // _dropdownYear
            // 
            _dropdownYear.Dock = DockStyle.Fill;
            _dropdownYear.DropDownStyle = ComboBoxStyle.DropDownList;
            _dropdownYear.FormattingEnabled = true;
            _dropdownYear.Location = new Point(3, 0);
            _dropdownYear.Name = "_dropdownYear";
            _dropdownYear.Size = new Size(105, 21);
            _dropdownYear.TabIndex = 2;
            // 
            // panel4
            // 
            panel4.Controls.Add(panel6);
            panel4.Controls.Add(panel5);
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(20, 28);
            panel4.MaximumSize = new Size(0, 28);
            panel4.Name = "panel4";
            panel4.Size = new Size(385, 28);
            panel4.TabIndex = 2;
            // 
            // panel6
            // 
            panel6.Dock = DockStyle.Left;
            panel6.Location = new Point(108, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(108, 28);
            panel6.TabIndex = 1;
            // 
            // panel5
            // 
            panel5.Controls.Add(label3);
            panel5.Dock = DockStyle.Left;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(108, 28);
            panel5.TabIndex = 0;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Bottom;
            label3.Location = new Point(0, 10);
            label3.Margin = new Padding(0);
            label3.Name = "label3";
            label3.Padding = new Padding(0, 0, 0, 5);
            label3.Size = new Size(32, 18);
            label3.TabIndex = 1;
            label3.Text = "Year:";
            // 
            // panel3
            // 
            panel3.Controls.Add(label2);
            panel3.Dock = DockStyle.Top;
            panel3.Location = new Point(20, 0);
            panel3.MaximumSize = new Size(0, 28);
            panel3.Name = "panel3";
            panel3.Size = new Size(385, 28);
            panel3.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Bottom;
            label2.Location = new Point(0, 15);
            label2.Margin = new Padding(0);
            label2.Name = "label2";
            label2.Size = new Size(131, 13);
            label2.TabIndex = 0;
            label2.Text = "Select engagement &period";
            // 
            // _periodMonthPanel
            // 
            _periodMonthPanel.Controls.Add(panel11);
            _periodMonthPanel.Controls.Add(panel14);
            _periodMonthPanel.Controls.Add(panel17);
            _periodMonthPanel.Dock = DockStyle.Top;
            _periodMonthPanel.Location = new Point(5, 139);
            _periodMonthPanel.Name = "_periodMonthPanel";
            _periodMonthPanel.Padding = new Padding(20, 0, 0, 0);
            _periodMonthPanel.Size = new Size(405, 78);
            _periodMonthPanel.TabIndex = 2;
            // 
            // panel11
            // 
            panel11.Controls.Add(panel12);
            panel11.Controls.Add(panel13);
            panel11.Dock = DockStyle.Fill;
            panel11.Location = new Point(20, 56);
            panel11.Name = "panel11";
            panel11.Size = new Size(385, 22);
            panel11.TabIndex = 3;
            // 
            // panel12
            // 
            panel12.Controls.Add(_dropdownMonth);
            panel12.Dock = DockStyle.Left;
            panel12.Location = new Point(108, 0);
            panel12.Name = "panel12";
            panel12.Padding = new Padding(3, 0, 0, 0);
            panel12.Size = new Size(108, 22);
            panel12.TabIndex = 3;
            // 
            // _dropdownMonth
            // 
            _dropdownMonth.Dock = DockStyle.Fill;
            _dropdownMonth.DropDownStyle = ComboBoxStyle.DropDownList;
            _dropdownMonth.FormattingEnabled = true;
            _dropdownMonth.Location = new Point(3, 0);
            _dropdownMonth.Name = "_dropdownMonth";
            _dropdownMonth.Size = new Size(105, 21);
            _dropdownMonth.TabIndex = 3;
            // 
            // panel13
            // 
            panel13.Controls.Add(_dropdownMonthYear);
            panel13.Dock = DockStyle.Left;
            panel13.Location = new Point(0, 0);
            panel13.Name = "panel13";
            panel13.Padding = new Padding(3, 0, 0, 0);
            panel13.Size = new Size(108, 22);
            panel13.TabIndex = 2;
            // 
            // _dropdownMonthYear
            // 
            _dropdownMonthYear.Dock = DockStyle.Fill;
            _dropdownMonthYear.DropDownStyle = ComboBoxStyle.DropDownList;
            _dropdownMonthYear.FormattingEnabled = true;
            _dropdownMonthYear.Location = new Point(3, 0);
            _dropdownMonthYear.Name = "_dropdownMonthYear";
            _dropdownMonthYear.Size = new Size(105, 21);
            _dropdownMonthYear.TabIndex = 2;
            // 
            // panel14
            // 
            panel14.Controls.Add(panel15);
            panel14.Controls.Add(panel16);
            panel14.Dock = DockStyle.Top;
            panel14.Location = new Point(20, 28);
            panel14.MaximumSize = new Size(0, 28);
            panel14.Name = "panel14";
            panel14.Size = new Size(385, 28);
            panel14.TabIndex = 2;
            // 
            // panel15
            // 
            panel15.Controls.Add(label6);
            panel15.Dock = DockStyle.Left;
            panel15.Location = new Point(108, 0);
            panel15.Name = "panel15";
            panel15.Size = new Size(108, 28);
            panel15.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Bottom;
            label6.Location = new Point(0, 10);
            label6.Margin = new Padding(0);
            label6.Name = "label6";
            label6.Padding = new Padding(0, 0, 0, 5);
            label6.Size = new Size(40, 18);
            label6.TabIndex = 2;
            label6.Text = "Month:";
            // 
            // panel16
            // 
            panel16.Controls.Add(label4);
            panel16.Dock = DockStyle.Left;
            panel16.Location = new Point(0, 0);
            panel16.Name = "panel16";
            panel16.Size = new Size(108, 28);
            panel16.TabIndex = 0;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Bottom;
            label4.Location = new Point(0, 10);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Padding = new Padding(0, 0, 0, 5);
            label4.Size = new Size(32, 18);
            label4.TabIndex = 1;
            label4.Text = "Year:";
            // 
            // panel17
            // 
            panel17.Controls.Add(label5);
            panel17.Dock = DockStyle.Top;
            panel17.Location = new Point(20, 0);
            panel17.MaximumSize = new Size(0, 28);
            panel17.Name = "panel17";
            panel17.Size = new Size(385, 28);
            panel17.TabIndex = 1;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Bottom;
            label5.Location = new Point(0, 15);
            label5.Margin = new Padding(0);
            label5.Name = "label5";
            label5.Size = new Size(131, 13);
            label5.TabIndex = 0;
            label5.Text = "Select engagement &period";
            // 
            // _periodYearQuarterPanel
            // 
            _periodYearQuarterPanel.Controls.Add(panel18);
            _periodYearQuarterPanel.Controls.Add(panel21);
            _periodYearQuarterPanel.Controls.Add(panel24);
            _periodYearQuarterPanel.Dock = DockStyle.Top;
            _periodYearQuarterPanel.Location = new Point(5, 217);
            _periodYearQuarterPanel.Name = "_periodYearQuarterPanel";
            _periodYearQuarterPanel.Padding = new Padding(20, 0, 0, 0);
            _periodYearQuarterPanel.Size = new Size(405, 78);
            _periodYearQuarterPanel.TabIndex = 3;
            // 
            // panel18
            // 
            panel18.Controls.Add(panel19);
            panel18.Controls.Add(panel20);
            panel18.Dock = DockStyle.Fill;
            panel18.Location = new Point(20, 56);
            panel18.Name = "panel18";
            panel18.Size = new Size(385, 22);
            panel18.TabIndex = 3;
            // 
            // panel19
            // 
            panel19.Controls.Add(_dropdownQuarter);
            panel19.Dock = DockStyle.Left;
            panel19.Location = new Point(108, 0);
            panel19.Name = "panel19";
            panel19.Padding = new Padding(3, 0, 0, 0);
            panel19.Size = new Size(108, 22);
            panel19.TabIndex = 3;
            // 
            // _dropdownQuarter
            // 
            _dropdownQuarter.Dock = DockStyle.Fill;
            _dropdownQuarter.DropDownStyle = ComboBoxStyle.DropDownList;
            _dropdownQuarter.FormattingEnabled = true;
            _dropdownQuarter.Location = new Point(3, 0);
            _dropdownQuarter.Name = "_dropdownQuarter";
            _dropdownQuarter.Size = new Size(105, 21);
            _dropdownQuarter.TabIndex = 3;
            // 
            // panel20
            // 
            panel20.Controls.Add(_dropdownQuarterYear);
            panel20.Dock = DockStyle.Left;
            panel20.Location = new Point(0, 0);
            panel20.Name = "panel20";
            panel20.Padding = new Padding(3, 0, 0, 0);
            panel20.Size = new Size(108, 22);
            panel20.TabIndex = 2;
            // 
            // _dropdownQuarterYear
            // 
            _dropdownQuarterYear.Dock = DockStyle.Fill;
            _dropdownQuarterYear.DropDownStyle = ComboBoxStyle.DropDownList;
            _dropdownQuarterYear.FormattingEnabled = true;
            _dropdownQuarterYear.Location = new Point(3, 0);
            _dropdownQuarterYear.Name = "_dropdownQuarterYear";
            _dropdownQuarterYear.Size = new Size(105, 21);
            _dropdownQuarterYear.TabIndex = 2;
            // 
            // panel21
            // 
            panel21.Controls.Add(panel22);
            panel21.Controls.Add(panel23);
            panel21.Dock = DockStyle.Top;
            panel21.Location = new Point(20, 28);
            panel21.MaximumSize = new Size(0, 28);
            panel21.Name = "panel21";
            panel21.Size = new Size(385, 28);
            panel21.TabIndex = 2;
            // 
            // panel22
            // 
            panel22.Controls.Add(label7);
            panel22.Dock = DockStyle.Left;
            panel22.Location = new Point(108, 0);
            panel22.Name = "panel22";
            panel22.Size = new Size(108, 28);
            panel22.TabIndex = 1;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = DockStyle.Bottom;
            label7.Location = new Point(0, 10);
            label7.Margin = new Padding(0);
            label7.Name = "label7";
            label7.Padding = new Padding(0, 0, 0, 5);
            label7.Size = new Size(45, 18);
            label7.TabIndex = 2;
            label7.Text = "Quarter:";
            // 
            // panel23
            // 
            panel23.Controls.Add(label8);
            panel23.Dock = DockStyle.Left;
            panel23.Location = new Point(0, 0);
            panel23.Name = "panel23";
            panel23.Size = new Size(108, 28);
            panel23.TabIndex = 0;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Dock = DockStyle.Bottom;
            label8.Location = new Point(0, 10);
            label8.Margin = new Padding(0);
            label8.Name = "label8";
            label8.Padding = new Padding(0, 0, 0, 5);
            label8.Size = new Size(32, 18);
            label8.TabIndex = 1;
            label8.Text = "Year:";
            // 
            // panel24
            // 
            panel24.Controls.Add(label9);
            panel24.Dock = DockStyle.Top;
            panel24.Location = new Point(20, 0);
            panel24.MaximumSize = new Size(0, 28);
            panel24.Name = "panel24";
            panel24.Size = new Size(385, 28);
            panel24.TabIndex = 1;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Dock = DockStyle.Bottom;
            label9.Location = new Point(0, 15);
            label9.Margin = new Padding(0);
            label9.Name = "label9";
            label9.Size = new Size(131, 13);
            label9.TabIndex = 0;
            label9.Text = "Select engagement &period";
            // 
            // _tagsPanel
            // 
            _tagsPanel.Controls.Add(panel25);
            _tagsPanel.Controls.Add(panel26);
            _tagsPanel.Dock = DockStyle.Top;
            _tagsPanel.Location = new Point(5, 295);
            _tagsPanel.Name = "_tagsPanel";
            _tagsPanel.Padding = new Padding(20, 0, 0, 0);
            _tagsPanel.Size = new Size(405, 65);
            _tagsPanel.TabIndex = 4;
            // 
            // panel25
            // 
            panel25.Controls.Add(_tags);
            panel25.Dock = DockStyle.Fill;
            panel25.Location = new Point(20, 32);
            panel25.MaximumSize = new Size(0, 28);
            panel25.Name = "panel25";
            panel25.Padding = new Padding(3, 0, 0, 0);
            panel25.Size = new Size(385, 28);
            panel25.TabIndex = 1;
            // 
            // _tags
            // 
            _tags.Dock = DockStyle.Top;
            _tags.FormattingEnabled = true;
            _tags.Location = new Point(3, 0);
            _tags.Margin = new Padding(0);
            _tags.MaxDropDownItems = 100;
            _tags.Name = "_tags";
            _tags.Size = new Size(382, 21);
            _tags.TabIndex = 4;
            // 
            // panel26
            // 
            panel26.Controls.Add(label10);
            panel26.Dock = DockStyle.Top;
            panel26.Location = new Point(20, 0);
            panel26.MaximumSize = new Size(0, 32);
            panel26.Name = "panel26";
            panel26.Size = new Size(385, 32);
            panel26.TabIndex = 0;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Dock = DockStyle.Bottom;
            label10.Location = new Point(0, 14);
            label10.Margin = new Padding(0);
            label10.Name = "label10";
            label10.Padding = new Padding(0, 0, 0, 5);
            label10.Size = new Size(196, 18);
            label10.TabIndex = 0;
            label10.Text = "Select an existing &tag or type a new one";
            // 
            // panel10
            // 
            panel10.Controls.Add(panel27);
            panel10.Controls.Add(panel28);
            panel10.Dock = DockStyle.Top;
            panel10.Location = new Point(5, 360);
            panel10.MaximumSize = new Size(0, 56);
            panel10.Name = "panel10";
            panel10.Size = new Size(405, 56);
            panel10.TabIndex = 15;
            // 
            // panel27
            // 
            panel27.Controls.Add(_filename);
            panel27.Dock = DockStyle.Fill;
            panel27.Location = new Point(0, 28);
            panel27.MaximumSize = new Size(0, 28);
            panel27.Name = "panel27";
            panel27.Padding = new Padding(3, 0, 0, 0);
            panel27.Size = new Size(405, 28);
            panel27.TabIndex = 1;
            // 
            // _filename
            // 
            _filename.Dock = DockStyle.Fill;
            _filename.Label = "Label";
            _filename.LabelSize = 150;
            _filename.Location = new Point(3, 0);
            _filename.MaximumSize = new Size(999999, 23);
            _filename.MinimumSize = new Size(100, 21);
            _filename.Name = "_filename";
            _filename.Padding = new Padding(0, 3, 0, 4);
            _filename.ReadOnly = true;
            _filename.Size = new Size(402, 23);
            _filename.TabIndex = 5;
            _filename.Value = "Test";
            // 
            // panel28
            // 
            panel28.Controls.Add(label11);
            panel28.Dock = DockStyle.Top;
            panel28.Location = new Point(0, 0);
            panel28.MaximumSize = new Size(0, 28);
            panel28.Name = "panel28";
            panel28.Padding = new Padding(20, 0, 0, 0);
            panel28.Size = new Size(405, 28);
            panel28.TabIndex = 1;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Dock = DockStyle.Bottom;
            label11.Location = new Point(20, 10);
            label11.Margin = new Padding(0);
            label11.Name = "label11";
            label11.Padding = new Padding(0, 0, 0, 5);
            label11.Size = new Size(35, 18);
            label11.TabIndex = 0;
            label11.Text = "&Name";
            // 
            // _fileDescPanel
            // 
            _fileDescPanel.Controls.Add(panel30);
            _fileDescPanel.Controls.Add(panel31);
            _fileDescPanel.Dock = DockStyle.Top;
            _fileDescPanel.Location = new Point(5, 416);
            _fileDescPanel.MaximumSize = new Size(0, 56);
            _fileDescPanel.Name = "_fileDescPanel";
            _fileDescPanel.Size = new Size(405, 56);
            _fileDescPanel.TabIndex = 16;
            // 
            // panel30
            // 
            panel30.Controls.Add(_description);
            panel30.Dock = DockStyle.Fill;
            panel30.Location = new Point(0, 28);
            panel30.MaximumSize = new Size(0, 32);
            panel30.Name = "panel30";
            panel30.Padding = new Padding(3, 0, 0, 0);
            panel30.Size = new Size(405, 28);
            panel30.TabIndex = 1;
            // 
            // _description
            // 
            _description.Dock = DockStyle.Fill;
            _description.Label = "Label";
            _description.LabelSize = 150;
            _description.Location = new Point(3, 0);
            _description.MaximumSize = new Size(999999, 23);
            _description.MinimumSize = new Size(100, 21);
            _description.Name = "_description";
            _description.Padding = new Padding(0, 3, 0, 4);
            _description.ReadOnly = true;
            _description.Size = new Size(402, 23);
            _description.TabIndex = 6;
            _description.Value = "Test";
            // 
            // panel31
            // 
            panel31.Controls.Add(label12);
            panel31.Dock = DockStyle.Top;
            panel31.Location = new Point(0, 0);
            panel31.MaximumSize = new Size(0, 28);
            panel31.Name = "panel31";
            panel31.Padding = new Padding(20, 0, 0, 0);
            panel31.Size = new Size(405, 28);
            panel31.TabIndex = 0;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Dock = DockStyle.Bottom;
            label12.Location = new Point(20, 10);
            label12.Margin = new Padding(0);
            label12.Name = "label12";
            label12.Padding = new Padding(0, 0, 0, 5);
            label12.Size = new Size(63, 18);
            label12.TabIndex = 0;
            label12.Text = "&Description:";
            // 
            // EngagementPicker
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_fileDescPanel);
            Controls.Add(panel10);
            Controls.Add(_tagsPanel);
            Controls.Add(_periodYearQuarterPanel);
            Controls.Add(_periodMonthPanel);
            Controls.Add(_periodYearPanel);
            Controls.Add(_engagementsPanel);
            MaximumSize = new Size(415, 0);
            MinimumSize = new Size(415, 379);
            Name = "EngagementPicker";
            Padding = new Padding(5);
            Size = new Size(415, 379);
            _engagementsPanel.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            _periodYearPanel.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            _periodMonthPanel.ResumeLayout(false);
            panel11.ResumeLayout(false);
            panel12.ResumeLayout(false);
            panel13.ResumeLayout(false);
            panel14.ResumeLayout(false);
            panel15.ResumeLayout(false);
            panel15.PerformLayout();
            panel16.ResumeLayout(false);
            panel16.PerformLayout();
            panel17.ResumeLayout(false);
            panel17.PerformLayout();
            _periodYearQuarterPanel.ResumeLayout(false);
            panel18.ResumeLayout(false);
            panel19.ResumeLayout(false);
            panel20.ResumeLayout(false);
            panel21.ResumeLayout(false);
            panel22.ResumeLayout(false);
            panel22.PerformLayout();
            panel23.ResumeLayout(false);
            panel23.PerformLayout();
            panel24.ResumeLayout(false);
            panel24.PerformLayout();
            _tagsPanel.ResumeLayout(false);
            panel25.ResumeLayout(false);
            panel26.ResumeLayout(false);
            panel26.PerformLayout();
            panel10.ResumeLayout(false);
            panel27.ResumeLayout(false);
            panel28.ResumeLayout(false);
            panel28.PerformLayout();
            _fileDescPanel.ResumeLayout(false);
            panel30.ResumeLayout(false);
            panel31.ResumeLayout(false);
            panel31.PerformLayout();
            ResumeLayout(false);
        }
    }
}
