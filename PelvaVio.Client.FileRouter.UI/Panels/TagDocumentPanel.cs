/*
 * Hosts a client picker above an engagement picker and turns their selections into the firm,
 * client, engagement, period, tag, file name and description of the document being uploaded.
 * Choices are remembered through a PersistentControl that saves and reloads the Prev* properties,
 * so a later upload can start from the last values. When the client picker reports its lists are
 * loaded, the panel selects the stored account and client and, if the task allows, replays the
 * stored engagement choices. Each selection change recomputes whether the owning dialog's upload
 * button is enabled, and Alt key shortcuts on the dialog move focus between the pickers' fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.FeatureAccounting.UI.Events;
using PelvaVio.Client.FeatureAccounting.UI.Panels;
using PelvaVio.Client.FileRouter.UI.Dialogs;

namespace PelvaVio.Client.FileRouter.UI.Panels
{
    /// <summary>
    /// Must be built with a live dialog, because the constructor subscribes to the dialog's KeyDown
    /// and later toggles its upload button.
    /// </summary>
    public class TagDocumentPanel : Panel
    {
        private ClientPicker _clientPicker;
        private EngagementPicker _engagementPicker;
        /// <summary>
        /// Task whose Filename seeds the engagement picker and whose UsePreviousValues flag decides
        /// whether stored selections are replayed.
        /// </summary>
        private readonly UploadTaggedDocumentTask _context;
        private readonly UploadTaggedDocumentDlg _owner;
        /// <summary>
        /// Persists the properties registered in the constructor; SaveViewState writes them and
        /// ReadViewState loads them back into this panel.
        /// </summary>
        private readonly PersistentControl _serializer;
        private IContainer components;

        public event EventHandler<DocumentPropertyChangedEventArgs> DocumentPropertyChanged;

        public TagDocumentPanel(UploadTaggedDocumentDlg owner, UploadTaggedDocumentTask context)
        {
            Padding = new Padding(5);

            _context = context;
            _owner = owner;
            // KeyPreview lets the dialog see key presses before the focused child control, so the
            // Alt shortcuts work wherever focus is.
            _owner.KeyPreview = true;
            _owner.KeyDown += OwnerOnKeyDown;

            _serializer = new PersistentControl(this);
            _serializer.AddViewStateProperty("this.PrevSelectedAccount");
            _serializer.AddViewStateProperty("this.PrevSelectedClientId");
            _serializer.AddViewStateProperty("this.PrevSelectedEngagementType");
            _serializer.AddViewStateProperty("this.PrevSelectedTag");
            _serializer.AddViewStateProperty("this.PrevSelectedYear");
            _serializer.AddViewStateProperty("this.PrevSelectedMonth");
            _serializer.AddViewStateProperty("this.PrevSelectedQuarter");
            _serializer.AddViewStateProperty("this.FileName");
            _serializer.AddViewStateProperty("this.PrevFileDescription");
            _serializer.AddViewStateProperty("this.UsePrevSelectedValues");

            // Stored values are read before the pickers exist, so the Prev* properties are ready
            // when the pickers' initialized events ask for them.
            _serializer.ReadViewState();

            SelectedFirm = null;
            SelectedClient = null;

            InitializeComponent();

            Disposed += OnDisposed;
            Dock = DockStyle.Fill;
            AutoScroll = true;

            InitializeLayout();
        }

        /// <summary>
        /// Each Alt+letter moves focus to one field: E engagements, P period, T tags, N file name,
        /// D description, A account, C clients. Keys without Alt are ignored.
        /// </summary>
        private void OwnerOnKeyDown(object sender, KeyEventArgs keyEventArgs)
        {
            if (!keyEventArgs.Alt)
                return;

            if (keyEventArgs.KeyCode == Keys.E)
            {
                _engagementPicker.FocusOnEngagements();
            }
            if (keyEventArgs.KeyCode == Keys.P)
            {
                _engagementPicker.FocusEngagementsPeriod();
            }
            if (keyEventArgs.KeyCode == Keys.T)
            {
                _engagementPicker.FocusOnTags();
            }

            if (keyEventArgs.KeyCode == Keys.N)
            {
                _engagementPicker.FocusOnFilename();
            }

            if (keyEventArgs.KeyCode == Keys.D)
            {
                _engagementPicker.FocusOnFileDescription();
            }

            if (keyEventArgs.KeyCode == Keys.A)
            {
                _clientPicker.FocusOnAccount();
            }
            if (keyEventArgs.KeyCode == Keys.C)
            {
                _clientPicker.FocusOnClients();
            }
        }

        /// <summary>
        /// The dialog can outlive this panel, so its KeyDown handler is removed here; otherwise
        /// shortcuts would still reach the pickers of a disposed panel.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            _owner.KeyDown -= OwnerOnKeyDown;

            if (_clientPicker != null)
            {
                _clientPicker.ClientSelectionChanged -= OnClientSelectionChanged;
                _clientPicker.FirmSelectionChanged -= OnFirmSelectionChanged;
                _clientPicker.ClientListInitialized -= ClientPickerOnClientListInitialized;
                _clientPicker.AccountsListInitialized -= ClientPickerOnAccountsListInitialized;
            }

            if (_engagementPicker != null)
            {
                _engagementPicker.EngagementSelectionChanged -= EngagementPickerOnEngagementSelectionChanged;
                _engagementPicker.DocumentPropertyChanged -= EngagementPickerOnDocumentPropertyChanged;
            }
        }

        /// <summary>
        /// With Top docking, the control added last is docked first, so the client picker sits
        /// above the engagement picker and is the one scrolled into view.
        /// </summary>
        private void InitializeLayout()
        {
            _clientPicker = new ClientPicker { Dock = DockStyle.Top, Padding = new Padding(0), Margin = new Padding(0) };
            _clientPicker.ClientSelectionChanged += OnClientSelectionChanged;
            _clientPicker.FirmSelectionChanged += OnFirmSelectionChanged;
            _clientPicker.ClientListInitialized += ClientPickerOnClientListInitialized;
            _clientPicker.AccountsListInitialized += ClientPickerOnAccountsListInitialized;

            _engagementPicker = new EngagementPicker(_context.Filename) { Dock = DockStyle.Top, Padding = new Padding(0), Margin = new Padding(0) };
            // Engagement selection stays disabled until a client selection reports both a firm and
            // a client.
            _engagementPicker.EnableEngagementSelector(false);
            _engagementPicker.EngagementSelectionChanged += EngagementPickerOnEngagementSelectionChanged;
            _engagementPicker.DocumentPropertyChanged += EngagementPickerOnDocumentPropertyChanged;

            Controls.Add(_engagementPicker);
            Controls.Add(_clientPicker);
            ScrollControlIntoView(Controls[Controls.Count - 1]);

            TabIndex = 3;
        }

        /// <summary>
        /// Forwards the engagement picker's document property changes to this panel's subscribers,
        /// keeping the picker's own sender.
        /// </summary>
        private void EngagementPickerOnDocumentPropertyChanged(object sender, DocumentPropertyChangedEventArgs eventArgs)
        {
            if (DocumentPropertyChanged != null)
            {
                DocumentPropertyChanged(sender, eventArgs);
            }
        }

        private void ClientPickerOnAccountsListInitialized(object sender, EventArgs eventArgs)
        {
            _clientPicker.SetSelectedAccount(PrevSelectedAccount);
        }

        private void ClientPickerOnClientListInitialized(object sender, EventArgs eventArgs)
        {
            // SelectedClient is only set by OnClientSelectionChanged, so engagement choices are
            // replayed only if selecting the stored client reported a client.
            _clientPicker.SetSelectedClient(PrevSelectedClientId);
            if (SelectedClient == null)
                return;

            RestorePrevSelections();
        }

        /// <summary>
        /// Reloads stored values first, so the engagement picker gets the persisted type, period,
        /// tag and description and not values changed during this session. It does nothing unless
        /// the task's UsePreviousValues is set.
        /// </summary>
        public void RestorePrevSelections()
        {
            if (!_context.UsePreviousValues)
                return;

            _serializer.ReadViewState();
            _engagementPicker.InitEngagementType(PrevSelectedEngagementType);
            _engagementPicker.InitEngagementPeriod(PrevSelectedYear, PrevSelectedMonth, PrevSelectedQuarter);
            _engagementPicker.InitTagSelection(PrevSelectedTag);
            _engagementPicker.InitFileDescription(PrevFileDescription);
        }

        public void RestoreDefaults()
        {
            _engagementPicker.LoadEngagements();
        }

        private void EngagementPickerOnEngagementSelectionChanged(object sender, EngagementSelectionChangedEventArgs engagementSelectionChangedEventArgs)
        {
            EnableUploadButton(SelectedFirm != null && SelectedClient != null && SelectedEngagement != null);
        }

        /// <summary>
        /// When a client is given, its firm is assumed to be non-null, because SelectedFirm.Id is
        /// read without a check.
        /// </summary>
        private void OnClientSelectionChanged(object sender, ClientSelectionChangedEventArgs args)
        {
            SelectedFirm = args.Firm;
            SelectedClient = args.Client;
            if (SelectedClient != null)
            {
                PrevSelectedAccount = SelectedFirm.Id;
                PrevSelectedClientId = SelectedClient.Id;
            }

            _engagementPicker.EnableEngagementSelector(SelectedFirm != null && SelectedClient != null);
            _engagementPicker.Firm = SelectedFirm;
            _engagementPicker.Client = SelectedClient;
            // If stored values are in use, engagements are not loaded here; RestorePrevSelections
            // or RestoreDefaults fill the picker instead.
            if (!_context.UsePreviousValues)
            {
                _engagementPicker.LoadEngagements();
            }
            EnableUploadButton(SelectedFirm != null && SelectedClient != null && SelectedEngagement != null);
        }

        /// <summary>
        /// A firm change always reloads engagements and leaves SelectedClient unchanged, so the
        /// engagement selector stays enabled only if a client was chosen earlier.
        /// </summary>
        private void OnFirmSelectionChanged(object sender, FirmSelectionChangedEventArgs args)
        {
            SelectedFirm = args.Firm;
            if (SelectedFirm != null)
            {
                PrevSelectedAccount = SelectedFirm.Id;
            }

            _engagementPicker.EnableEngagementSelector(SelectedFirm != null && SelectedClient != null);
            _engagementPicker.Firm = args.Firm;
            _engagementPicker.LoadEngagements();
            EnableUploadButton(SelectedFirm != null && SelectedClient != null && SelectedEngagement != null);
        }

        /// <summary>
        /// Upload is allowed only when firm, client and engagement are all non-null; each selection
        /// handler passes that test.
        /// </summary>
        private void EnableUploadButton(bool enabled)
        {
            _owner.EnableUploadButton(enabled);
        }

        /// <summary>
        /// Reading this also records the chosen type's ApiName in PrevSelectedEngagementType, so
        /// the next SaveViewState stores the engagement last read.
        /// </summary>
        public EngagementDefinition SelectedEngagement
        {
            get
            {
                if (_engagementPicker.SelectedEngagementType != null)
                    PrevSelectedEngagementType = _engagementPicker.SelectedEngagementType.ApiName;
                return _engagementPicker.SelectedEngagementType;
            }
        }

        public IEnumerable<EngagementDefinition> Engagements
        {
            get { return _engagementPicker.Engagments; }
        }

        public IEnumerable<EngagementDefinition> EngagementsUnfiltered
        {
            get { return _engagementPicker.EngagmentsUnfiltered; }
        }

        public FirmEntity SelectedFirm { get; private set; }
        public ClientEntity SelectedClient { get; private set; }
        public string FileName { get { return _engagementPicker.FileName; } }
        public string FileDescription { get { return _engagementPicker.FileDescription; } }
   
        public string PrevSelectedAccount { get; private set; }
        public string PrevSelectedClientId { get; private set; }
        public string PrevSelectedEngagementType { get; private set; }
        public string PrevSelectedTag { get; set; }
        public string PrevSelectedYear { get; set; }
        public string PrevSelectedMonth { get; set; }
        public string PrevSelectedQuarter { get; set; }
        public string PrevFileDescription { get; set; }
        public bool UsePrevSelectedValues { get; set; }

        public EngagementPicker.EngagementPeriod SelectedPeriod
        {
            get { return _engagementPicker.SelectedPeriod; }
        }

        /// <summary>
        /// Returns an empty string, never null, when no tag is picked.
        /// </summary>
        public string SelectedTag
        {
            get { return _engagementPicker.SelectedTag ?? string.Empty; }
        }

        public bool DocumentIsValid
        {
            get
            {
                return _engagementPicker.DocumentIsValid;
            }
        }

        /// <summary>
        /// Writes the current values of the registered properties so the next panel's constructor
        /// can read them back.
        /// </summary>
        public void SaveViewState()
        {
            _serializer.SaveViewState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer size is overridden at run time, because the constructor sets Dock to Fill
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "TagDocumentPanel";
            Size = new Size(401, 162);
            ResumeLayout(false);
        }
    }
}
