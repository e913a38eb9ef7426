/*
 * A modal dialog that collects caller details into one NameValueCollection and offers three links:
 * start a trial, learn more, and order document management. On Load it starts one thread per
 * protocol object, and each thread runs that protocol's view method. The signup protocol shares
 * the same collection and may append a tracking entry from its thread. Each link handler joins its
 * thread for at most five seconds and then calls the protocol's click method. The trial and
 * learn-more handlers also set DialogResult to OK, which closes the form. On close, a visible
 * don't-show-again checkbox writes SettingsProvider.ShowSignup.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Threading;
using Intuit.Applications.PTDesktopSDK.Core.Factory;
using Intuit.Applications.PTDesktopSDK.Core.Settings;
using Intuit.Applications.PTDesktopSDK.Core.Views.UI.Infrastructure;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    public partial class BelnoRenSignupLacerte : Form, Intuit.Applications.PTDesktopSDK.Core.Factory.ISignUpFormLacerte
    {
        /// <summary>
        /// These are created lazily by the internal properties below. Of the three, the designer's
        /// Dispose override disposes only the signup protocol.
        /// </summary>
        private BelnoRenSignupProtocol _BelnoRenSignupProtocol;
        private BelnoRenLearnMoreProtocol _BelnoRenLearnMoreProtocol;
        private BelnoRenOrderDMSProtocol _BelnoRenOrderDMSProtocol;
        /// <summary>
        /// The Load handler assigns and starts these threads. The link handlers join them without a
        /// null check, so they rely on Load having run first.
        /// </summary>
        private Thread _TrySignupThread;
        private Thread _LearnMoreThread;
        private Thread _OrderDMSThread;
        /// <summary>
        /// The property setters fill this collection, and it is shared by reference with the signup
        /// protocol. Add appends, so setting Email to a and then b keeps both, and the indexer
        /// returns a,b.
        /// </summary>
        private NameValueCollection _QueryParameters;
        /// <summary>
        /// Selects the query-building branch in the link handlers. If ProductType is never set it
        /// stays Undefined, and the learn-more handler then throws.
        /// </summary>
        private ProductType _ProductType;
        /// <summary>
        /// Copied to the checkbox's Visible only in Load, so it takes effect only if set before
        /// ShowDialog.
        /// </summary>
        private Boolean _MakeVisibleDoNotShowAgainCheckbox;

        public ProductType ProductType 
        {
            set
            {
                this._ProductType = value;
                // Remembers the type for the link handlers, then appends its
                // BelnoRenProductTypeConversion form under appsource. Both Lacerte query strings
                // read that value back.
                this._QueryParameters.Add("appsource", BelnoRenProductTypeConversion.BelnoRenProductType(value));
                
            }
        }

        /// <summary>
        /// Write-only, like the four setters after it. Each appends under a fixed key: customerid
        /// here, then email, firstname, lastname and orgname. ConstructQueryString later emits
        /// every key. Set them before ShowDialog so they are in the collection when Load starts the
        /// signup thread.
        /// </summary>
        public string CAN
        {
            set 
            {
                this._QueryParameters.Add("customerid", value);
            }
        }

        public string Email
        {
            set 
            {
                this._QueryParameters.Add("email", value);
            }
        }

        public string FirstName
        {
            set 
            {
                this._QueryParameters.Add("firstname", value);
            }
        }

        public string LastName
        {
            set 
            {
                this._QueryParameters.Add("lastname", value);
            }
        }

        public string OrganizationName
        {
            set 
            {
                this._QueryParameters.Add("orgname", value);
            }
        }
        public Boolean MakeVisibleDoNotShowAgainCheckbox
        {
            get
            {
                return _MakeVisibleDoNotShowAgainCheckbox;
            }
            set
            {
                _MakeVisibleDoNotShowAgainCheckbox = value;
                
            }
        }

        public BelnoRenSignupLacerte()
        {
            this._QueryParameters = new NameValueCollection();
            InitializeComponent();
        }

        internal Views.BelnoRen.BelnoRenSignupProtocol SignupProtocol
        {
            get
            {
                // First read happens in Load. Binding the collection here gives the protocol a
                // live reference, so later Adds from either side are seen by both.
                if (this._BelnoRenSignupProtocol == null)
                {
                    this._BelnoRenSignupProtocol = new BelnoRenSignupProtocol();
                    this._BelnoRenSignupProtocol.QueryStringCollection = this._QueryParameters;
                }
                return this._BelnoRenSignupProtocol;
            }
            set
            {
                // A replacement protocol is bound to the same collection, so the shared reference
                // is kept.
                this._BelnoRenSignupProtocol = value;
                this._BelnoRenSignupProtocol.QueryStringCollection = this._QueryParameters;
            }
        }
        internal Views.BelnoRen.BelnoRenLearnMoreProtocol LearnMoreProtocol
        {
            get
            {
                if (this._BelnoRenLearnMoreProtocol == null)
                {
                    this._BelnoRenLearnMoreProtocol = new BelnoRenLearnMoreProtocol();
                }
                return this._BelnoRenLearnMoreProtocol;
            }
            set
            {
                this._BelnoRenLearnMoreProtocol = value;
            }
        }
        internal Views.BelnoRen.BelnoRenOrderDMSProtocol OrderDMSProtocol
        {
            get
            {
                if (this._BelnoRenOrderDMSProtocol == null)
                {
                    this._BelnoRenOrderDMSProtocol = new BelnoRenOrderDMSProtocol();
                }
                return this._BelnoRenOrderDMSProtocol;
            }
            set
            {
                this._BelnoRenOrderDMSProtocol = value;
            }
        }

        internal void UpdateShowSignupSetting(bool isChecked)
        {
            // Inverts the checkbox: checked means do not show again, so ShowSignup becomes false.
            // Unchecked sets it back to true.
            if (isChecked)
            {
                Intuit.Applications.PTDesktopSDK.Core.Settings.SettingsProvider.ShowSignup = false;
            }          
            else 
            {
                Intuit.Applications.PTDesktopSDK.Core.Settings.SettingsProvider.ShowSignup = true;
            }
        }

        /// <summary>
        /// On linkLabel Click (learn more page), direct to lacerte or proseries, build the query parameters based on
        /// the product type.
        /// </summary>
        private void linklblLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

           // Lacerte products get an escaped query of orgname, appsource, appdetail=learnmore and
           // customerid, with missing keys sent empty. For example, orgname A&B becomes
           // orgname=A%26B. ProSeries products pass the bare word proseries with isLacerte false.
           string queryParams = string.Empty;
           Boolean isLacerte = false;
            // ProSeries aliases such as FIEF share values with these cases, so they need no labels
            // of their own. Undefined falls to the default and throws before any thread is joined.
            switch (this._ProductType)
            {
                case ProductType.Lacerte2013:
                case ProductType.Lacerte2014:
                case ProductType.Lacerte2015:
                case ProductType.Lacerte2016:
                case ProductType.Lacerte2017:
                    queryParams = "orgname=" + Uri.EscapeDataString(this._QueryParameters["orgname"] ?? string.Empty) + "&appsource=" + Uri.EscapeDataString(this._QueryParameters["appsource"] ?? string.Empty) + "&appdetail=learnmore&customerid=" + Uri.EscapeDataString(this._QueryParameters["customerid"] ?? string.Empty);
                    isLacerte = true;
                    break;
                case ProductType.ProSeries2013:
                case ProductType.ProSeriesBasic2013:
                case ProductType.ProSeries2014:
                case ProductType.ProSeries2015:
                case ProductType.ProSeries2016:
                case ProductType.ProSeries2017:
                    queryParams = "proseries";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Invalid product type: " +  this._ProductType);            
            }
            
            // Waits up to five seconds for the learn-more thread, then goes on whether or not it
            // finished. It uses the backing field, which the LearnMoreProtocol getter filled
            // during Load.
            this._LearnMoreThread.Join(new TimeSpan(0, 0, 5));
            this._BelnoRenLearnMoreProtocol.OnClickLearnMoreLink(queryParams,isLacerte);
            // Setting DialogResult on a modal form closes it, which raises FormClosed.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// On linkLabel Click (get started page), build the query parameters
        /// for Lacerte only.
        /// </summary>
        private void linklblStartTrial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string queryParams = string.Empty;
            // Matches on the enum name, and each Lacerte member has only one name, so this holds
            // for all five. Other products leave the query empty, and OnClickSignupLink then
            // builds its URL from the whole collection.
            if (this._ProductType.ToString().Contains("Lacerte"))
            {
                queryParams = "orgname=" + Uri.EscapeDataString(this._QueryParameters["orgname"] ?? string.Empty) + "&appsource=" + Uri.EscapeDataString(this._QueryParameters["appsource"] ?? string.Empty) + "&appdetail=getstarted&customerid=" + Uri.EscapeDataString(this._QueryParameters["customerid"] ?? string.Empty);
            }
            
            // Gives the tracking request up to five seconds to add its entry. Only the empty-query
            // path reads the collection, because the Lacerte query built above has no tracking
            // key.
            this._TrySignupThread.Join(new TimeSpan(0, 0, 5));
            this._BelnoRenSignupProtocol.OnClickSignupLink(queryParams);
            this.DialogResult = DialogResult.OK;
        }
        private void linkLblClickHere_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) 
        {
          
            // Unlike the other two handlers, this leaves DialogResult unset, so the dialog stays
            // open.
            this._OrderDMSThread.Join(new TimeSpan(0, 0, 5));
            this._BelnoRenOrderDMSProtocol.OnClickOrderDMSLink();
        }

        /// <summary>
        /// Update the show signup settings if the checkbox is visible and 
        /// is checked or unchecked by the user
        /// </summary>
        internal void BelnoRenSignupLacerte_FormClosed(object sender, FormClosedEventArgs e)
        {
            
            
            // The checkbox is shown only when MakeVisibleDoNotShowAgainCheckbox was true at Load.
            // When it is hidden, the stored ShowSignup setting is left unchanged.
            if(this.cbDoNotShowAgain != null && cbDoNotShowAgain.Visible)
            {
                UpdateShowSignupSetting(cbDoNotShowAgain.Checked);
                
            }
           
           
        }

        /// <summary>
        /// Setup threads for Signup, Learn More and Order DMS Pages
        /// </summary>
        private void BelnoRenSignupLacerte_Load(object sender, EventArgs e)
        {
            // Reading SignupProtocol here creates the protocol and binds the collection before its
            // thread starts. Threads created this way are foreground by default, so an unfinished
            // call keeps the process alive after the form closes.
            this._TrySignupThread = new Thread(this.SignupProtocol.OnViewSignup);
            this._TrySignupThread.Start();

            this._LearnMoreThread = new Thread(this.LearnMoreProtocol.OnViewLearnMore);
            this._LearnMoreThread.Start();

            this._OrderDMSThread = new Thread(this.OrderDMSProtocol.OnViewOrderDMS);
            this._OrderDMSThread.Start();

            this.cbDoNotShowAgain.Visible = this._MakeVisibleDoNotShowAgainCheckbox;
        }
    }

}
