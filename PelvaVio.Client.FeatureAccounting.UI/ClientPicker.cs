/*
 * A control with two drop-down lists: firms above, and the clients of the chosen firm below, both
 * sorted by name. On load it fetches the firms over a REST connection and selects the firm itself
 * when exactly one comes back. Choosing a firm raises FirmSelectionChanged and then reloads the
 * client list from that firm. The shared _loading flag silences both selection handlers while
 * either list is refilled, so clearing a list raises no selection events. A failed fetch is only
 * logged and leaves that list empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.FeatureAccounting.UI.Events;
using PelvaVio.Core;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.FeatureAccounting.UI.Panels
{
    /// <summary>
    /// Picks a firm (account) and one of its clients. The firm list is fetched when the control
    /// loads (AccountsListInitialized), the client list each time a firm is chosen
    /// (ClientListInitialized); every change of choice raises FirmSelectionChanged or
    /// ClientSelectionChanged.
    /// </summary>
    public class ClientPicker : UserControl
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private readonly Label _accountLabel;
        private readonly ComboBox _accounts;
        private readonly Label _clientLabel;
        private readonly ComboBox _clients;
        /// <summary>
        /// True only while LoadAccounts or LoadClients refills a list. While it is set, both
        /// selection handlers return at once, whichever list is being loaded.
        /// </summary>
        private bool _loading;

        public event EventHandler<FirmSelectionChangedEventArgs> FirmSelectionChanged;
        public event EventHandler<ClientSelectionChangedEventArgs> ClientSelectionChanged;
        public event EventHandler AccountsListInitialized;
        public event EventHandler ClientListInitialized;

        public ClientPicker()
        {
            SuspendLayout();
            _accountLabel = new Label { Text = "&Account", Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.BottomLeft };
            // DropDownList allows only items from the list, and DisplayMember shows each entity's
            // Name property.
            _accounts = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", TabIndex = 0 };
            _clientLabel = new Label { Text = "&Client", Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.BottomLeft };
            _clients = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", TabIndex = 1 };
            // DockStyle.Top docks the control added last first, so add bottom-up.
            Controls.Add(_clients);
            Controls.Add(_clientLabel);
            Controls.Add(_accounts);
            Controls.Add(_accountLabel);
            Name = "ClientPicker";
            Size = new Size(415, 90);
            // Equal to Size, so the control cannot be shrunk below 415 by 90.
            MinimumSize = new Size(415, 90);
            ResumeLayout(false);

            // The handlers are attached after the controls are built, so nothing fires during
            // construction.
            _accounts.SelectedIndexChanged += AccountsOnSelectedIndexChanged;
            _clients.SelectedIndexChanged += ClientsOnSelectedIndexChanged;
        }

        public FirmEntity SelectedFirm
        {
            get { return _accounts.SelectedItem as FirmEntity; }
        }

        public ClientEntity SelectedClient
        {
            get { return _clients.SelectedItem as ClientEntity; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The firms are fetched here rather than in the constructor.
            LoadAccounts();
        }

        private void LoadAccounts()
        {
            _loading = true;
            try
            {
                _accounts.Items.Clear();
                // Cast and ToArray produce the object array that AddRange takes; ToArray runs the
                // whole fetch before anything is added.
                _accounts.Items.AddRange(Connection.AccountingRoot.GetFirms(true).OrderBy(f => f.Name).Cast<object>().ToArray());
            }
            catch (Exception ex)
            {
                // The list was cleared above, so after a failure it stays empty, and
                // AccountsListInitialized is still raised.
                Logger.Error(ex);
            }
            finally
            {
                _loading = false;
            }

            // Raised whether or not the fetch succeeded, and before the single-firm selection
            // below.
            if (AccountsListInitialized != null)
                AccountsListInitialized(this, EventArgs.Empty);

            // A single firm needs no choice.
            if (_accounts.SelectedIndex < 0 && _accounts.Items.Count == 1)
                _accounts.SelectedIndex = 0;
        }

        /// <summary>
        /// A null firm simply empties the client list. Because clearing happens with _loading set,
        /// dropping the old client raises no ClientSelectionChanged.
        /// </summary>
        private void LoadClients(FirmEntity firm)
        {
            _loading = true;
            try
            {
                _clients.Items.Clear();
                if (firm != null)
                    _clients.Items.AddRange(firm.GetClients(true).OrderBy(c => c.Name).Cast<object>().ToArray());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                _loading = false;
            }

            if (ClientListInitialized != null)
                ClientListInitialized(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs for user choices, for the single-firm selection and for SetSelectedAccount.
        /// FirmSelectionChanged goes out before the reload, so its listeners still see the old
        /// firm's clients.
        /// </summary>
        private void AccountsOnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;

            FirmEntity firm = SelectedFirm;
            if (FirmSelectionChanged != null)
                FirmSelectionChanged(this, new FirmSelectionChangedEventArgs(firm));

            // After the reload no client is selected, so the user or SetSelectedClient must choose
            // one.
            LoadClients(firm);
        }

        private void ClientsOnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;

            if (ClientSelectionChanged != null)
                ClientSelectionChanged(this, new ClientSelectionChangedEventArgs(SelectedFirm, SelectedClient));
        }

        /// <summary>Selects the firm whose Id is <paramref name="firmId"/>; nothing happens for an unknown id.</summary>
        public void SetSelectedAccount(string firmId)
        {
            if (string.IsNullOrEmpty(firmId))
                return;

            // The first firm whose Id matches wins. Only firms that are already loaded can be
            // found, so this does nothing before OnLoad has filled the list.
            FirmEntity firm = _accounts.Items.OfType<FirmEntity>().FirstOrDefault(f => f.Id == firmId);
            if (firm != null)
                _accounts.SelectedItem = firm;
        }

        /// <summary>Selects the client whose Id is <paramref name="clientId"/>; nothing happens for an unknown id.</summary>
        public void SetSelectedClient(string clientId)
        {
            if (string.IsNullOrEmpty(clientId))
                return;

            // Searches only the clients of the selected firm, so call SetSelectedAccount first.
            // That reload runs synchronously, so the new clients can be found straight after it.
            ClientEntity client = _clients.Items.OfType<ClientEntity>().FirstOrDefault(c => c.Id == clientId);
            if (client != null)
                _clients.SelectedItem = client;
        }

        public void FocusOnAccount()
        {
            _accounts.Focus();
        }

        public void FocusOnClients()
        {
            _clients.Focus();
        }

        /// <summary>
        /// Builds a new connection on every access. If resolving the HTTP service throws anything,
        /// the parameterless constructor is used instead.
        /// </summary>
        private static RestConnection Connection
        {
            get
            {
                try
                {
                    return new RestConnection(ServiceManager.Get<IHttpRestService>());
                }
                catch
                {
                    return new RestConnection();
                }
            }
        }
    }
}
