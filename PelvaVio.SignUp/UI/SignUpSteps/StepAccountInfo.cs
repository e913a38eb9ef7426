/*
 * Collects user and company details through NameValuePair editors bound to the sign-up object,
 * then saves it on a background thread. The ISignup given to the constructor becomes the binding
 * source, and the editors are stacked into two panels. Next starts a BackgroundWorker whose DoWork
 * shows a wait dialog, saves the Signup if it has changes, and sets _isExistingUser when the save
 * throws ObjectAlreadyExists. It then closes the dialog and raises OnRenderNext. GetNextStep reads
 * that flag to pick the already-exists page or the confirmation page, and GetPreviousStep picks an
 * introduction page by ShowOffer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BelnoRen;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.SignUp.Dialogs;
using PelvaVio.Client.SignUp.UI.Resources;
using PelvaVio.SignUp.UI.SignUpSteps;
using PelvaVio.Core;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Utils;

namespace PelvaVio.SignUp.UI.SignUpSteps
{
	public partial class StepAccountInfo : SignUpStep
	{
        /// <summary>
        /// Label size given to every editor, so all rows share the same layout.
        /// </summary>
        private const int LABEL_SIZE = 100;
        /// <summary>
        /// Written on the worker thread and read by GetNextStep; nothing shown resets it to false,
        /// so once set it stays set for this page.
        /// </summary>
        private bool _isExistingUser;

		/// <summary>
		/// Builds only the designer layout; without an ISignup no editors are added.
		/// </summary>
		public StepAccountInfo()
		{
			InitializeComponent();
		}

		public StepAccountInfo(ISignup signUpArgs)
			: this()
		{
			_signUpArgs = signUpArgs;
			// DoWork later reads this DataSource back as a Signup; if the ISignup is not a Signup,
			// the save is skipped but the wizard still advances.
			_bindings.DataSource = _signUpArgs;

		    this.Load += new EventHandler(StepAccountInfo_Load);
			this.SuspendLayout();
			// Tab indices 0 to 6 run through both panels, and the buttons take 7 and 8 so they are
			// reached last.
			InitBindingsUserInfo();
			InitBindingsCompanyInfo();
			btnPrev.TabIndex = 7;
			btnNext.TabIndex = 8;
			this.ResumeLayout(false);
		}

	    void StepAccountInfo_Load(object sender, EventArgs e)
	    {
            this.FindForm().MinimumSize = new Size(410, 510);
            this.FindForm().ClientSize = new Size(410, 510);
            this.FindForm().Size = new Size(410, 510);
            this.FindForm().MaximumSize = new Size(410, 510);
	    }

	    private void InitBindingsCompanyInfo()
		{
			AddControl(pnlCompanyInfo, "Company Name", "Company", false, 6);
		}

		private void InitBindingsUserInfo()
		{
			AddControl(pnlUserInfo, "First Name", "FirstName", false, 0);
			AddControl(pnlUserInfo, "Last Name", "LastName", false, 1);
			AddControl(pnlUserInfo, "Email", "Email", false, 2);
			AddControl(pnlUserInfo, "Password", "Password", false, true, 3);
			AddControl(pnlUserInfo, "Confirm Password", "ConfirmPassword", false, true, 4);
			AddControl(pnlUserInfo, "Phone Number", "PhoneNumber", false, 5);
		}

		/// <summary>
		/// Creates one bound editor and stacks it in the container: SetChildIndex(ctrl, 0) keeps
		/// the newest editor at Controls[0], so the next one is placed 5 pixels below its Bottom
		/// and the rows run downward in call order.
		/// </summary>
		private NameValuePair AddControl(Control container, string title, string field, bool readOnly, bool isPasswordField, int tabindex)
		{
			NameValuePair ctrl = new NameValuePair();
			ctrl.DataBindings.Add(new Binding("Value", _signUpArgs, field, true));
		    ctrl.SetTextDockStyle(DockStyle.Left);
			ctrl.Label = title;
			ctrl.Value = string.Empty;
			ctrl.LabelSize = LABEL_SIZE;
			ctrl.ReadOnly = readOnly;
			// Gives each editor a name made from its label and field, for example "Email=Email".
			ctrl.Name = string.Format("{0}={1}", title, field);
			ctrl.TabIndex = tabindex;
            ctrl.SetTextWidth(230);
			ctrl.SetTextHeight(20);

			if (isPasswordField)
			{
				ctrl.SetPasswordChar('*');
			}

			if (container.Controls.Count > 0)
			{
				ctrl.Top = container.Controls[0].Bottom + 5;
			}

			container.Controls.Add(ctrl);
			container.Controls.SetChildIndex(ctrl, 0);

			return ctrl;
		}

		private NameValuePair AddControl(Control container, string title, string field, bool readOnly, int tabindex)
		{
			return AddControl(container, title, field, readOnly, false, tabindex);
		}

		/// <summary>
		/// _isExistingUser is set in DoWork before OnRenderNext is queued, so it is already final
		/// when the next step is chosen.
		/// </summary>
		public override SignUpStep GetNextStep()
		{
			if (_isExistingUser)
				return new PelvaVio.Client.SignUp.UI.SignUpStepPanels.StepUserAlreadyExists(_signUpArgs);
				
			return new StepConfirmation(_signUpArgs);
		}

		public override SignUpStep GetPreviousStep()
		{
            if (_signUpArgs.ShowOffer)
            {
                return new PelvaVio.Client.SignUp.UI.SignUpStepPanels.SignUpIntrodutionShowOffer(_signUpArgs);
            }

			return new SignUpIntroductionISV(_signUpArgs);
		}

        /// <summary>
        /// Moving to the next page is left to the worker; the catch only clears the wait cursor if
        /// the worker cannot be started.
        /// </summary>
        protected override void btnNext_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            try
            {
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                backgroundWorker.RunWorkerAsync();
            }
            catch
            {
                this.UseWaitCursor = false;
            }
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
        }

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WaitDialog dlg = new WaitDialog(this, backgroundWorker, "Creating BelnoRen Account Please Wait...");

            //
            // This execute the dialog from the synchronization context of the UI thread,
            // We do this because all UI operations must be from the UI thread
            //
            this.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    dlg.ShowMe();
                }
                catch (Exception) { }
            }));

            // The save runs only when the bound object is a Signup with unsaved changes; otherwise
            // DoWork only shows and closes the wait dialog.
            var signUp = _bindings.DataSource as Signup;

            try
            {
                if (signUp != null && signUp.IsDirty)
                {
                    signUp.ApplyEdit();
                    signUp.Save();
                }
            }
            catch (ObjectAlreadyExists)
            {
                // Only this exception routes the wizard to the already-exists page; any other
                // failure leaves the flag unchanged.
                _isExistingUser = true;
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(ex);
            }
            finally
            {
                // This runs in finally, so the wait window closes and the wizard always moves on,
                // after _isExistingUser is set. Other errors are reported first.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    dlg.Close();
                    try
                    {
                        if (OnRenderNext != null)
                        {
                            OnRenderNext(sender, e);
                        }
                    }
                    catch (Exception) { }
                }));
            }
        }

        protected override void btnPrev_Click(object sender, EventArgs e)
        {
            if (OnRenderPrevious != null)
            {
                OnRenderPrevious(sender, e);
            }
        }

        /// <summary>
        /// Next is enabled only while the bound data is valid.
        /// </summary>
        public override void OnValidation()
        {
            btnNext.Enabled = IsValid;
        }

        private void linkTOS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A null or malformed URL makes the Uri constructor throw, and the handler below
                // reports it like a browser launch failure.
                Uri uri = new Uri(_signUpArgs.TermsOfServicesURL);
                ServiceManager.Get<IClientBrowser>().Launch(uri);
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(ex);
            }
        }
	}
}
