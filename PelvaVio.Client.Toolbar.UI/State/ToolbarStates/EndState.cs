/*
 * Final state installed when the toolbar form closes. It hides a still-live toolbar, and Attach,
 * ViewDocument, Provision, SetNetworkStatus, ReceiveScan, SetDetails and ViewNote all return the
 * state itself, so those inputs change nothing. Only OpenDatabase leaves it, restarting from
 * StartState.
 */
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class EndState : ToolbarState
	{
		/// <summary>
		/// When the toolbar is disposing or already disposed, no control is touched and a warning
		/// is logged instead.
		/// </summary>
		internal EndState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar, database)
		{
            if (!Toolbar.Disposing && !Toolbar.IsDisposed)
            {
                DisableToolbar(DisabledBar.None);
                Toolbar.Visible = false;

                return;
            }

		    Logger.Warn("Toolbar is disposing/disposed on EndState");
		}

	    /// <summary>
	    /// Builds a fresh StartState for the newly opened database and shows the toolbar. It then
	    /// applies the connection manager's current network and sign-in status right away,
	    /// returning whatever state that yields.
	    /// </summary>
	    internal override ToolbarState OpenDatabase(OpenDatabase args)
	    {
            // Restart the toolbar now that a database is open
	        ToolbarState rtn = new StartState(Toolbar, args.Data);
	        ConnectionDetails connection = ServiceManager.Get<IConnectionManager>().ConnectionDetails;
            Toolbar.Visible = true;
	        return rtn.SetNetworkStatus(connection.NetworkStatus, connection.SignInStatus);
	    }

		public override ToolbarState Attach()
		{
			return this;
		}

		public override ToolbarState ViewDocument()
		{
			return this;
		}

		public override ToolbarState Provision()
		{
			return this;
		}

		public override ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
		{
			return this;
		}

        public override ToolbarState ReceiveScan(ScanFileReceivedEventArgs args)
        {
            return this;
        }
		public override ToolbarState SetDetails(IItemDataDetails  details)
		{
			return this;
		}

        public override ToolbarState ViewNote()
        {
            return this;
        }

	}
}
