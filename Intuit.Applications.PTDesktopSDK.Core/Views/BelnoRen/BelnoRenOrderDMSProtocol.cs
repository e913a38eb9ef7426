/*
 * Opens a fixed order address, the sign-up page with the query
 * appsource=lacerte&appdetail=orderdms, through the process abstraction. If the launch throws, the
 * error is logged and the user is asked to enter the address by hand. The process and message box
 * wrappers are created on first read unless they were assigned first.
 */
using System;
using NLog;
using Intuit.Applications.PTDesktopSDK.Core.Factory;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    /// <summary>
    /// Opens the page where a Lacerte firm orders the BelnoRen document management system.
    /// </summary>
    public class BelnoRenOrderDMSProtocol
    {
        /// <summary>
        /// One logger shared by every instance.
        /// </summary>
        private static Logger _Logger = LogManager.GetCurrentClassLogger();

        private IProcess _Process;
        private IMessageBox _MessageBox;

        internal IProcess Process
        {
            get { return this._Process ?? (this._Process = new ProcessWrapper()); }
            set { this._Process = value; }
        }

        internal IMessageBox MessageBox
        {
            get { return this._MessageBox ?? (this._MessageBox = new MessageBoxWrapper()); }
            set { this._MessageBox = value; }
        }

        /// <summary>
        /// Runs on a worker thread when the dialog is shown.
        /// </summary>
        public void OnViewOrderDMS()
        {
            _Logger.Info("Order DMS link shown");
        }

        public void OnClickOrderDMSLink()
        {
            UriBuilder orderUrlBuilder = new UriBuilder("https://my.belnoren.com");
            orderUrlBuilder.Path = "secure/signup/SignUpAppSource.aspx";
            orderUrlBuilder.Query = "appsource=lacerte&appdetail=orderdms";
            try
            {
                this.Process.Start(orderUrlBuilder.ToString());
            }
            catch (Exception exception)
            {
                _Logger.ErrorException("Failed to launch browser!", exception);
                // The address shown ends at the path, so the URL the user types opens the sign-up
                // page without appdetail=orderdms.
                this.MessageBox.Show("We are unable to automaticly launch the BelnoRen order page using your default browser. " +
                    "Please manually enter this URL in your favorite browser: " + orderUrlBuilder.Uri.GetLeftPart(UriPartial.Path),
                    "Lacerte Tax");
            }
        }
    }
}
