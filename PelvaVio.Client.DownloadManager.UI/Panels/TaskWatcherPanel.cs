/*
 * Shows one row per file transfer, keyed by transfer id, with a placeholder label while there are
 * none. The constructor first creates rows for the transfers ITransferStatus already reports, then
 * subscribes to TransferStatus events. Both paths go through AddTaskControl, which creates a
 * TaskDisplayPanel for an unseen id or passes the new details to the existing one. The
 * subscription is removed when the panel is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;


namespace PelvaVio.Client.DownloadManager.UI.Panels
{
    /// <summary>
    /// This panel is used to display the file transfers currently known to the client, one row per transfer.
    /// </summary>
    public class TaskWatcherPanel : System.Windows.Forms.ScrollableControl
    {
        #region [ Private vars ]

        private Label _noItems;

        /// <summary>
        /// Maps TransferId to its row, so repeated reports for one transfer update a single row
        /// instead of adding new ones.
        /// </summary>
        Dictionary<string, TaskDisplayPanel> _controls = new Dictionary<string, TaskDisplayPanel>();

        #endregion
        #region [ Constructor and Destructor ]

        public TaskWatcherPanel(System.Windows.Forms.Form parentForm)
            : base()
        {
            InitializeComponent();
            // The placeholder is docked to the top and shown until the first transfer is added.
            // Nothing in this class makes it visible again after that.
            _noItems = new Label();
            _noItems.Dock = DockStyle.Top;
            _noItems.Size = new Size(150, 50);
            _noItems.TextAlign = ContentAlignment.MiddleCenter;
            _noItems.Text = Resources.NoTransferInProgress;
            _noItems.Visible = true;
            this.Controls.Add(_noItems);
            // Known transfers are loaded before subscribing, so rows exist for transfers that
            // began before the panel was created.
            TransferDetails[] transfers = ServiceManager.Instance.Get<ITransferStatus>().CurrentTransfers;
            foreach (TransferDetails detail in transfers)
            {
                AddTaskControl(detail);
            }
            ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().RegisterSubscriber(this);

            this.Disposed += new EventHandler(TaskWatcherPanel_Disposed);
        }

        void TaskWatcherPanel_Disposed(object sender, EventArgs e)
        {
            ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().UnregisterSubscriber(this);
        }

        #endregion

        /// <summary>
        /// Each transfer status event is routed to AddTaskControl, and any exception it throws is
        /// caught and discarded here.
        /// </summary>
        [PelvaVio.Core.EventBroker.EventSubscription("event://PelvaVio/TransferStatus")]
        void OnTransferStatus( object sender, TransferStatusEventArgs args )
        {
            try
            {
                AddTaskControl(args.Data);
            }
            catch (Exception)
            {
            }
        }

        #region [ Event Handlers ]
        private void AddTaskControl(TransferDetails details)
        {
            // The lock serialises access to the dictionary when the constructor and event
            // deliveries call this method.
            lock (_controls)
            {
                _noItems.Visible = false;
                TaskDisplayPanel tdp = null;
                // For example, the first report for id "A" creates and adds a row. A later report
                // for "A" only calls UpdateStatus on that row.
                if (_controls.TryGetValue(details.TransferId, out tdp) == false)
                {
                    tdp = new TaskDisplayPanel(details);
                    _controls.Add(details.TransferId, tdp);
                    this.Controls.Add(tdp);
                }
                else
                {
                    tdp.UpdateStatus(details);
                }


            }

        }
        #region [ Artifacts from Designer ]

        private System.ComponentModel.IContainer components;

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
            this.SuspendLayout();
            // 
            // TaskWatcherPanel
            // 
            this.AutoScroll = true;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ResumeLayout(false);

        }


        #endregion

        #endregion

    }
}
