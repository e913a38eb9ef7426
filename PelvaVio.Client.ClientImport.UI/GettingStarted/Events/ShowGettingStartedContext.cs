/*
 * Holds the account identifier and optional owner window for the UI task that shows the
 * getting-started screen, registered under the name GettingStarted.
 */
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Events
{
    public class ShowGettingStartedContext : IUITaskContext
    {
        private readonly string _accountId;

        /// <summary>
        /// Used when there is no owner window; passes null as the owner.
        /// </summary>
        public ShowGettingStartedContext(string accountUri) : this(null, accountUri)
        {
        }

        public ShowGettingStartedContext(IWin32Window owner, string accountId)
            : base(owner, "GettingStarted")
        {
            _accountId = accountId;
        }

        public string AccountId
        {
            get { return _accountId; }
        }
    }
}
