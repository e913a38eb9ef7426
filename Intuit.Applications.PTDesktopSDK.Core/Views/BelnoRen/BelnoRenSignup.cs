/*
 * Shows a modal trial-signup dialog for a tax product and hands user actions to two protocol
 * objects. Callers set the product and customer properties, which collect in one query-parameter
 * collection that is shared with the signup protocol. On load the form switches its branding for
 * ProSeries types and starts one background thread per protocol's view notification. Each link
 * click waits briefly for its thread, calls the protocol and closes the dialog with OK. Closing
 * stores the do-not-show-again choice.
 */
namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen {
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using System.Collections.Specialized;
    using Intuit.Applications.PTDesktopSDK.Core.Factory;
    using Intuit.Applications.PTDesktopSDK.Core.Settings;

    public partial class BelnoRenSignup : Form, ISignupForm {
        /// <summary>
        /// The SignupProtocol getter creates this lazily. The click handler and Dispose read the
        /// field directly, so they rely on Load having created it.
        /// </summary>
        BelnoRenSignupProtocol _BelnoRenSignupProtocol;
        BelnoRenLearnMoreProtocol _BelnoRenLearnMoreProtocol;
        Thread _TrySignupThread;
        Thread _LearnMoreThread;
        /// <summary>
        /// The signup protocol holds this same collection, so values set after the protocol exists
        /// still reach it. NameValueCollection.Add appends, so setting a property twice leaves two
        /// values under one key.
        /// </summary>
        NameValueCollection _QueryParameters;
        private ProductType _ProductType;
        /// <summary>
        /// Only Load reads this, so it must be set before the form is shown.
        /// </summary>
        private bool _MakeVisibleDoNotShowAgainCheckbox;

        /// <summary>
        /// Setting this also appends the "appsource" query value. An unsupported type throws
        /// ArgumentOutOfRangeException from BelnoRenProductType.
        /// </summary>
        public ProductType ProductType {
            set {
                this._ProductType = value;
                _QueryParameters.Add("appsource", value.BelnoRenProductType());
            }
        }
        public string CAN {set { _QueryParameters.Add("customerid", value); }}
        public string Email {set { _QueryParameters.Add("email", value); }}
        public string FirstName {set { _QueryParameters.Add("firstname", value); }}
        public string LastName {set { _QueryParameters.Add("lastname", value); }}
        public string OrganizationName {set { _QueryParameters.Add("orgname", value); }}

        public bool MakeVisibleDoNotShowAgainCheckbox
        {
            get
            {
                return this._MakeVisibleDoNotShowAgainCheckbox;
            }
            set
            {
                this._MakeVisibleDoNotShowAgainCheckbox = value;
            }
        }

        public BelnoRenSignup() {
            // The collection is created before InitializeComponent so that it exists for any
            // setter or protocol access.
            _QueryParameters = new NameValueCollection();
            InitializeComponent();
        }

        internal BelnoRenSignupProtocol SignupProtocol {
            get {
                if (_BelnoRenSignupProtocol == null) {
                    _BelnoRenSignupProtocol = new BelnoRenSignupProtocol { QueryStringCollection = _QueryParameters };
                }
                return _BelnoRenSignupProtocol;
            }
            set{
                _BelnoRenSignupProtocol = value;
                // A replacement protocol is pointed at the form's collection, and a null value
                // throws here.
                _BelnoRenSignupProtocol.QueryStringCollection = _QueryParameters;
            }
        }

        internal BelnoRenLearnMoreProtocol LearnMoreProtocol
        {
            get
            {
                if (_BelnoRenLearnMoreProtocol == null)
                {
                    _BelnoRenLearnMoreProtocol = new BelnoRenLearnMoreProtocol();
                }

                return _BelnoRenLearnMoreProtocol;
            }
            set { _BelnoRenLearnMoreProtocol = value; }
        }

        /// <summary>
        /// A checked box means the signup should not appear again, so the stored flag is the
        /// inverse: true gives ShowSignup false.
        /// </summary>
        internal void UpdateShowSignupSetting(bool isChecked)
        {
            if (isChecked)
            {
                SettingsProvider.ShowSignup = false;
            }
            else
            {
                SettingsProvider.ShowSignup = true;
            }
        }

        internal void BelnoRenSignup_Load(Object sender, EventArgs e) {
            // The designer defaults show Lacerte text and logo. Only the listed ProSeries types
            // replace them, so any other type keeps the Lacerte look.
            if (this._ProductType == ProductType.ProSeries2013 ||
                this._ProductType == ProductType.ProSeriesBasic2013 ||
                this._ProductType == ProductType.ProSeries2014 ||
                this._ProductType == ProductType.ProSeries2015 ||
                this._ProductType == ProductType.ProSeries2016 ||
                this._ProductType == ProductType.ProSeries2017)
            {
                this.Text = "ProSeries";
                this.lblTryBelnoRen.Text = "Try BelnoRen for Intuit ProSeries FREE for 30 Days!";
                this.pbxProduct.Image = Properties.Resources.logo_proseries;
                this.lblSubHeader2.Text = "Now you can take advantage of BelnoRen, the industry leading document management and file sharing system, from directly within ProSeries.  Store files online, and share them directly with clients through a secure and compliant client portal.";
            }
            // Reading SignupProtocol here creates the protocol that the Get Started handler later
            // uses through its field.
            _TrySignupThread = new Thread(SignupProtocol.OnViewSignup);
            _TrySignupThread.Start();

            _LearnMoreThread = new Thread(LearnMoreProtocol.OnViewLearnMore);
            _LearnMoreThread.Start();

            // Visibility is applied only on load, so changing MakeVisibleDoNotShowAgainCheckbox
            // afterwards does not affect an open form.
            this.cbDoNotShowAgain.Visible = this._MakeVisibleDoNotShowAgainCheckbox;
        }

        internal void linklblGetStarted_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e) {
            String url = String.Empty;
            // The wait lasts at most five seconds. If the view thread is still running, the click
            // goes ahead anyway with an empty url.
            _TrySignupThread.Join(new TimeSpan(0, 0, 5));
            _BelnoRenSignupProtocol.OnClickSignupLink(url);
            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }

        internal void BelnoRenSignup_FormClosed(Object sender, FormClosedEventArgs e)
        {
            // A hidden checkbox leaves the stored setting untouched.
            if(this.cbDoNotShowAgain != null && this.cbDoNotShowAgain.Visible)
            {
                this.UpdateShowSignupSetting(this.cbDoNotShowAgain.Checked);
            }
        }

        private void linkLblLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            String url = String.Empty;
            Boolean isLacerte = false;

            // Lacerte types give "lacerte" with isLacerte true, and ProSeries types give
            // "proseries". Any other value throws before the thread is joined.
            switch (_ProductType)
            {
                case ProductType.Lacerte2013:
                case ProductType.Lacerte2014:
                case ProductType.Lacerte2015:
                case ProductType.Lacerte2016:
                case ProductType.Lacerte2017:
                    url = "lacerte";
                    isLacerte = true;
                    break;
                case ProductType.ProSeries2013:
                case ProductType.ProSeriesBasic2013:
                case ProductType.ProSeries2014:
                case ProductType.ProSeries2015:
                case ProductType.ProSeries2016:
                case ProductType.ProSeries2017:
                    url = "proseries";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Invalid product type: " + _ProductType);
            }
            _LearnMoreThread.Join(new TimeSpan(0, 0, 5));
            _BelnoRenLearnMoreProtocol.OnClickLearnMoreLink(url, isLacerte);
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The signup protocol exists only if it was read or assigned, hence the null check.
            if (disposing && (_BelnoRenSignupProtocol != null)) {
                _BelnoRenSignupProtocol.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The explicit implementation forwards to Form.ShowDialog, so ISignupForm callers get the
        /// same modal behavior.
        /// </summary>
        DialogResult ISignupForm.ShowDialog(IWin32Window owner) {
            return ShowDialog(owner);
        }
    }
}
