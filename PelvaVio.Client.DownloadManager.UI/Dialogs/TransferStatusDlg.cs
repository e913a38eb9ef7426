/*
 * A dialog that shows the client's transfers by filling its body with a TaskWatcherPanel, and
 * closes itself when a connection change reports that connecting is no longer possible. The
 * constructor registers the form with the event broker, and the Disposed handler unregisters it,
 * so the form receives events only while it exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Dialogs;

using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.DownloadManager.UI.Dialogs
{
    public class TransferStatusDlg : DialogBox
    {
        private System.ComponentModel.IContainer components;

        public TransferStatusDlg()
            : base(DialogHeaderStyle.Advancement, DialogFooterStyle.Close)
        {
            InitializeComponent();
            HeaderImage = PelvaVio.Client.Artwork.ClientArtwork.transfer_48;
            Text = TitleText = Resources.TransferStatusTitle;
            SubTitleText = Resources.TransferStatusSubTitle;

            DialogBody.Padding = new Padding(0);
            // The panel is given this form and docks to fill the zero-padded body, so its rows sit
            // flush against the dialog edges.
            DialogBody.Controls.Add(new Panels.TaskWatcherPanel(this));

            // The Disposed handler is attached before registering, so every form that subscribes
            // is also unsubscribed when disposed.
            Disposed += new EventHandler(TransferStatusDlg_Disposed);
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        [PelvaVio.Core.EventBroker.EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // If we can no longer connect, close the form.
            if (args.Data.CanConnect == false)
            {

                // Closing the form leads to its disposal, which runs TransferStatusDlg_Disposed
                // and removes the subscription.
                Close();
            }
        }
        void TransferStatusDlg_Disposed(object sender, EventArgs e)
        {
            // Without this the broker would keep delivering ConnectionChanged events to a disposed
            // form.
            PelvaVio.ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
