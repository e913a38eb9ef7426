/*
 * Signup dialog that gathers caller-supplied details into one NameValueCollection and shares it
 * with a lazily created protocol object. On Load it adjusts its texts for ProSeries2013 and
 * ProSeriesBasic2013 and starts a thread that fetches a tracking code into the same collection.
 * Get Started waits briefly for that thread, has the protocol open the signup address, and closes
 * with OK. The setters must run before the dialog is shown, since Load reads the product and the
 * thread reads the collection.
 */
using System;
using Intuit.Applications.PTDesktopSDK.Core.Settings;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Forms;
using Intuit.Applications.PTDesktopSDK.Core.Factory;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    public partial class BelnoRenSignup : Form, ISignupForm
    {
        private BelnoRenSignupProtocol _BelnoRenSignupProtocol;

        #region view members
        private System.Threading.Thread _TrySignupThread;
        #endregion

        #region query parameter members
        private NameValueCollection _QueryParameters;
        private ProductType _ProductType;
        #endregion

        #region query parameters
        /// <summary>
        /// Add appends rather than replaces, so setting a property twice stores two values under
        /// one key, which are read back comma-joined. An unmapped product throws after _ProductType
        /// is stored but before the collection changes.
        /// </summary>
        public ProductType ProductType
        {
            set
            {
                _ProductType = value;
                _QueryParameters.Add("appsource", BelnoRenProductTypeConversion.BelnoRenProductType(value));
            }
        }

        public string CAN
        {
            set { _QueryParameters.Add("customerid", value); }
        }

        public string Email
        {
            set { _QueryParameters.Add("email", value); }
        }

        public string FirstName
        {
            set { _QueryParameters.Add("firstname", value); }
        }

        public string LastName
        {
            set { _QueryParameters.Add("lastname", value); }
        }

        public string OrganizationName
        {
            set { _QueryParameters.Add("orgname", value); }
        }
        #endregion

        public BelnoRenSignup()
        {
            _QueryParameters = new NameValueCollection();
            InitializeComponent();
        }

        /// <summary>
        /// Whether it is created on first get or supplied through the setter, the protocol is bound
        /// to this form's collection, so the user details and the tracking code share it.
        /// </summary>
        internal BelnoRenSignupProtocol SignupProtocol
        {
            get
            {
                if (_BelnoRenSignupProtocol == null)
                {
                    _BelnoRenSignupProtocol = new BelnoRenSignupProtocol
                    {
                        QueryStringCollection = _QueryParameters
                    };
                }
                return _BelnoRenSignupProtocol;
            }

            set
            {
                _BelnoRenSignupProtocol = value;
                _BelnoRenSignupProtocol.QueryStringCollection = _QueryParameters;
            }
        }

        #region methods
        /// <summary>
        /// Stores the inverse: isChecked true saves ShowSignup as false.
        /// </summary>
        internal void UpdateShowSignupSetting(bool isChecked)
        {
            if (isChecked)
                SettingsProvider.ShowSignup = false;
            else
                SettingsProvider.ShowSignup = true;
        }
        internal void BelnoRenSignup_Load(object sender, EventArgs e)
        {
            if (_ProductType == ProductType.ProSeries2013 || _ProductType == ProductType.ProSeriesBasic2013)
            {
                this.Text = "ProSeries";
                lblBody.Text = "ProSeries now provides integration with BelnoRen, an industry-leading online document management and secure client portal solution for accounting professionals. With BelnoRen, you can streamline workflow, meet compliance requirements and service more clients in less time.  Click Get Started to learn more and start your FREE 30-day trial.";
            }
            // Going through SignupProtocol creates the protocol here, which the click handler
            // relies on because it reads the field directly.
            _TrySignupThread = new System.Threading.Thread(SignupProtocol.OnViewSignup);
            _TrySignupThread.Start();
        }

        internal void linklblGetStarted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // wait up to 5s for the tracking code request to finish
            _TrySignupThread.Join(new TimeSpan(0, 0, 5));
            // After a timeout the request may still be running; the signup address is then built
            // without tracking, and the protocol's mutex keeps a late Add from overlapping that
            // read.
            _BelnoRenSignupProtocol.OnClickSignupLink();
            this.DialogResult = DialogResult.OK;
        }

        internal void BelnoRenSignup_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && _BelnoRenSignupProtocol != null)
            {
                _BelnoRenSignupProtocol.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
        #region ISignupForm Members

        DialogResult ISignupForm.ShowDialog(IWin32Window e)
        {
            return ShowDialog(e);
        }

        #endregion
    }
}
