/*
 * Concrete inbox dialog with only a Close button, driven by an InboxManagementTaskContext whose
 * queue serves as both the dialog's queue and its user context. The context constructor adds the
 * list, property and browser panels to the body and applies the context's selection. A broker
 * event carrying a new context applies it to the same open dialog, and context-closing events
 * cancel and close it.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Panels;
using PelvaVio.Client.DocManager.UI.Utils;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading;
using PelvaVio.Resources;

namespace PelvaVio.Client.DocManager.UI.Dialogs
{
    /// <summary>
    /// Provides an explorer-view interface for working with inbox documents.
    /// </summary>
    internal class InboxDocManagerDlg : InboxBaseViewDlg, IHaveUserContext
    {
        /// <summary>
        /// Set only by SetContext; the parameterless constructor leaves it null, so QueueName and
        /// Context must not be read until a context is applied.
        /// </summary>
        InboxManagementTaskContext _context;
        private void InitializeComponent()
        {
            Text = Resources.ShoeboxDocListText;
            TitleText = Resources.ShoeboxDocListTile;
            SubTitleText = String.Empty;
            Icon = PelvaVio.Resources.Artwork.ico_document_16;
            HeaderImage = PelvaVio.Resources.Artwork.folder_document_48;
        }

		public InboxDocManagerDlg()
            : base(DialogFooterStyle.CloseOnlyButtonFooter)
		{
            InitializeComponent();
		}

		public InboxDocManagerDlg(InboxManagementTaskContext context) : this()
        {
            DialogBody.Controls.Add(_listPanel);
            DialogBody.Controls.Add(_propertyDetails);
            DialogBody.Controls.Add(_browser);
            SetContext(context);
        }

        protected override QueueName QueueName
        {
            get { return _context.Queue; }
        }

        #region IHaveUserContext Members

        IUserContext IHaveUserContext.Context
        {
            get { return _context.Queue.Context; }
        }

        #endregion

        void SetContext(InboxManagementTaskContext context)
        {
            _context = context;
            // Applying the selection runs SyncBrowser, which reloads the list for the context's
            // folder.
            SetSelection(context.Selection);
        }

        [EventSubscription("event://PelvaVio/QuickBooks/CloseDatabase")]
        [EventSubscription("event://PelvaVio/ContextClosing")]
        public void OnContextClosing(object sender, EventArgs args)
        {
            // Either subscribed event cancels and closes the dialog.
            DialogResult = DialogResult.Cancel;
            Close();
        }

		[EventSubscription("event://InboxManagementTaskContext/UpdateContext")]
        public virtual void OnNewContext(object sender, UITaskContextEventArgs args)
        {
            // The broker payload is cast directly to InboxManagementTaskContext, so a payload of
            // any other type throws InvalidCastException.
            InboxManagementTaskContext cxt = (InboxManagementTaskContext)args.Data;
            SetContext(cxt);
        }
    }
}
