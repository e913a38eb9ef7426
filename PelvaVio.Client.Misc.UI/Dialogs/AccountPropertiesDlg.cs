using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Misc.UI.Dialogs
{
    /// <summary>
    /// Account Properties: the folder of the account's local store (its account property
    /// client.belnoren.com/local_storage_path). OK checks the folder, saves a changed one on the
    /// server, binds the folder to the account and opens its database there, which makes the
    /// store in a folder that holds none; Cancel changes nothing.
    /// </summary>
    public class AccountPropertiesDlg : DialogBox
    {
        private readonly string _account;
        private readonly string _path;
        private readonly TextBox _folder;

        public AccountPropertiesDlg(string account)
            : base(DialogHeaderStyle.Standard, DialogFooterStyle.OkCancel)
        {
            _account = account;
            ILocalMetadata metadata = ServiceManager.Get<ILocalMetadata>();
            metadata.UpdateData(account);
            _path = metadata.GetLocalDataPath(account);

            HeaderImage = ClientArtwork.database_48;
            TitleText = "Account Properties";
            SubTitleText = account;
            Text = Resources.MakeDlgTitle(TitleText);
            TopMost = true;

            DialogBody.Size = new Size(440, 80);
            var label = new Label { Text = "Local storage folder:", Location = new Point(12, 16), AutoSize = true };
            _folder = new TextBox { Text = _path, Location = new Point(12, 36), Width = 330, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            var browse = new Button { Text = "Browse...", Location = new Point(350, 34), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            browse.Click += BrowseClicked;
            DialogBody.Controls.AddRange(new Control[] { label, _folder, browse });
        }

        private void BrowseClicked(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = _folder.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _folder.Text = dialog.SelectedPath;
            }
        }

        protected override void OnOK(out bool cancel)
        {
            string path = _folder.Text.Trim();
            ILocalMetadata metadata = ServiceManager.Get<ILocalMetadata>();
            try
            {
                try
                {
                    metadata.ValidateLocalPath(_account, path, true, true);
                }
                catch (ArgumentException) when (path == _path || string.IsNullOrEmpty(_path) || !File.Exists(Path.Combine(_path, "data\\meta")))
                {
                    // The folder holds no data store, and no other folder holds the account's: it is made here.
                }
                if (path != _path)
                    new AccountNode(new RestConnection(ServiceManager.Get<IHttpRestService>()), _account).SetProperty("client.belnoren.com", "local_storage_path", path);
                metadata.WriteMetadata(_account);
                ServiceManager.Get<ILocalDatabase>().EstablishConnection(_account, false);
                cancel = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cancel = true;
            }
        }
    }

    /// <summary>
    /// Answers "event://PelvaVio/ShowAccountProperties", which the local store publishes with the
    /// account's name when the account's folder fails its check, with the Account Properties
    /// dialog; the publisher checks the folder again once the dialog is closed.
    /// </summary>
    [Singleton(ServiceLocation.Local, ServiceConfiguration.ClientDependent, Priority = ServiceLoadPriority.UI)]
    internal class AccountPropertiesHandler : IDisposable
    {
        private AccountPropertiesHandler()
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        [EventSubscription("event://PelvaVio/ShowAccountProperties")]
        public void OnShowAccountProperties(object sender, EventArgs args)
        {
            using (var dialog = new AccountPropertiesDlg((string)sender))
                dialog.ShowDialog();
        }

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }
    }
}
