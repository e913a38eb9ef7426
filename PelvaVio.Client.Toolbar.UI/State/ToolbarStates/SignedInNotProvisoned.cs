/*
 * Signed-in state for a company database that is not yet associated. The attach button becomes an
 * add-company button, and pressing it reaches Provision through the manager's Attach handler.
 * Provision shows a modal dialog whose closing handler creates the database and keeps the dialog
 * open on errors. A successful dialog moves to SignedInState. Network loss or sign-off moves to
 * NetworkUnavailableState or SignedOffState.
 */
using PelvaVio.Client.Artwork;
using System;
using System.Windows.Forms;
using Csla.Validation;
using BelnoRen;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{

    internal sealed class SignedInNotProvisoned : BaseSignedInState
    {
        internal SignedInNotProvisoned(IToolbarWindow toolbar, IApplicationContext database)
            : base(toolbar, database)
        {
            // Disables the rest of the toolbar, then re-labels and shows the attach button as
            // add-company, enabled unless the status is read-only.
            DisableToolbar(DisabledBar.Enabled);
            SetNoConnectionStatus();

            Toolbar.AttachLabel = Resources.AddCompany;
            Toolbar.AttachToolTip = Resources.AddCompanyToolTip;
            Toolbar.AttachButton.SetImages(ClientArtwork.folder_add_48, ClientArtwork.folder_add_48_down,
                                           ClientArtwork.folder_add_48_hot, ClientArtwork.folder_add_48_dis);
            Toolbar.AttachButton.Enabled = !Status.ReadOnly;
            Toolbar.AttachButton.Visible = true;

            // Auto-add runs only when the status is writable and a database is present, not yet
            // associated, and its own check allows it. The click is queued with BeginInvoke rather
            // than performed now, so it reaches the button's Click handlers after this constructor
            // has finished.
            if(! Status.ReadOnly && database != null && !database.Associated && database.ShouldTryToAutoAdd())
            {
                Toolbar.BeginInvoke(new MethodInvoker(()=>Toolbar.AttachButton.PerformClick()));
            }
        }

        public override ToolbarState SetDetails(IItemDataDetails details)
        {
            return base.SetDetails(details);
        }

        public override ToolbarState Provision()
        {
            try
            {
                // Owner for the dialog: the host window when its handle is non-zero, otherwise the
                // toolbar's own window.
                Win32Window parent = new Win32Window {Handle = (Toolbar.Host.HWnd != IntPtr.Zero) ? Toolbar.Host.HWnd : ((IWin32Window) Toolbar).Handle};

                ProvisonCompanyContext ctx = new ProvisonCompanyContext(Toolbar.Host, Database);
                using (ProvisionCompany form = new ProvisionCompany(ctx))
                {
                    // Edits are applied on every close, whether OK or not. On OK the database is
                    // created while the form is disabled, and a non-null result replaces Database.
                    form.FormClosing += delegate(object sender, FormClosingEventArgs e)
                                        {
                                            ctx.AppContext.ApplyEdit();
                                            if (form.DialogResult == DialogResult.OK)
                                            {
                                                try
                                                {
                                                    form.Enabled = false;

                                                    IApplicationContext database = ContextManager.ProvisionDatabase(ctx);
                                                    if (database != null)
                                                        Database = database;
                                                }
                                                catch (ValidationException ex)
                                                {
                                                    MessageBox.Show(form, ex.Message, Resources.ValidationError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    // Resetting DialogResult and cancelling the close
                                                    // keep the dialog open for correction. The other two
                                                    // catches do the same, so ShowDialog returns OK only
                                                    // when creation threw no exception.
                                                    form.DialogResult = DialogResult.None;
                                                    e.Cancel = true;
                                                }
                                                catch (ObjectAlreadyExists ex)
                                                {
                                                    MessageBox.Show(form, Resources.DuplicateCompanyName, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    form.DialogResult = DialogResult.None;
                                                    e.Cancel = true;
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Other failures are reported and keep the dialog
                                                    // open the same way.
                                                    ExceptionHandling.Instance.OnError(ex);
                                                    form.DialogResult = DialogResult.None;
                                                    e.Cancel = true;
                                                }
                                                finally
                                                {
                                                    // Re-enabled on every path, so a dialog that stays
                                                    // open can be edited again.
                                                    form.Enabled = true;
                                                }
                                            }
                                        };
                    // On OK the details are refreshed and posted before moving to SignedInState
                    // with the forwarded details; a cancelled dialog keeps this state.
                    if (DialogResult.OK == form.ShowDialog(parent))
                    {
                        UpdateDetails();
                        Toolbar.PostDetails();

                        return ForwardDetails(new SignedInState(Toolbar, Database));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure outside the closing handler, such as building the context or the
                // dialog, is reported with the provisioning message, and this state is kept.
                ExceptionHandling.Instance.OnErrorAsync(Resources.UnableToProvisionCompany, ex);
            }

            return this;
        }

        /// <summary>
        /// Network loss is checked first, so NotAccessible wins over any sign-in value. NeedSignIn
        /// or SignedOff then goes to SignedOffState; otherwise the state stays.
        /// </summary>
        public override ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
        {
            if (status == NetworkStatus.NotAccessible)
            {
                return ForwardDetails(new NetworkUnavailableState(Toolbar, Database));
            }
            if (signIn == SignInStatus.NeedSignIn || signIn == SignInStatus.SignedOff)
            {
                return ForwardDetails(new SignedOffState(Toolbar, Database));
            }

            return this;
        }

        #region Nested type: Win32Window

        /// <summary>
        /// Minimal IWin32Window around a raw handle, so ShowDialog can take the host window as its
        /// owner.
        /// </summary>
        private struct Win32Window : IWin32Window
        {
            #region IWin32Window Members

            private IntPtr _h;

            public IntPtr Handle
            {
                get { return _h; }
                set { _h = value; }
            }

            #endregion
        }

        #endregion
    }
}
