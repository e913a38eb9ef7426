/*
 * Builds a BelnoRen page address from the caller's value and opens it through the process
 * abstraction. If the launch throws, the failure is logged and the user is shown the address to
 * type by hand. The process and message box come from properties that create default wrappers on
 * first read unless a value was assigned beforehand, so code in the assembly can replace them.
 */
using System;
using NLog;
using Intuit.Applications.PTDesktopSDK.Core.Factory;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    /// <summary>
    /// Opens the Learn More page. Lacerte passes its prebuilt query (appdetail=learnmore) for the
    /// SignUpAppSource page; ProSeries passes the page name under the BelnoRen site.
    /// </summary>
    public class BelnoRenLearnMoreProtocol
    {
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
        public void OnViewLearnMore()
        {
            _Logger.Info("Learn More link shown");
        }

        public void OnClickLearnMoreLink(string url, bool isLacerte)
        {
            UriBuilder learnMoreUrlBuilder = new UriBuilder("https://my.belnoren.com");
            // For Lacerte the value becomes the query of the fixed sign-up page, for example one
            // containing appdetail=learnmore. For ProSeries it becomes the path under the site
            // root.
            if (isLacerte)
            {
                learnMoreUrlBuilder.Path = "secure/signup/SignUpAppSource.aspx";
                learnMoreUrlBuilder.Query = url;
            }
            else
            {
                learnMoreUrlBuilder.Path = url;
            }
            try
            {
                this.Process.Start(learnMoreUrlBuilder.ToString());
            }
            catch (Exception exception)
            {
                _Logger.ErrorException("Failed to launch browser!", exception);
                // GetLeftPart(UriPartial.Path) drops the query, so a Lacerte user is shown the
                // sign-up page without its parameters. The caption names the product.
                this.MessageBox.Show("We are unable to automaticly launch the BelnoRen page using your default browser. " +
                    "Please manually enter this URL in your favorite browser: " + learnMoreUrlBuilder.Uri.GetLeftPart(UriPartial.Path),
                    isLacerte ? "Lacerte Tax" : "ProSeries");
            }
        }
    }
}
