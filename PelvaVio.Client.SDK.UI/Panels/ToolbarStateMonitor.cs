using System.Runtime.InteropServices;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.UI.Panels
{
    /// <summary>
    /// An object that tracks the state of the API provided object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ToolbarStateMonitor
        : ComInstanceBase, Interop.PelvaVio.Client.SDK.IContextStateMonitor
    {
        private readonly ToolbarPanel _panel;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ToolbarStateMonitor( ToolbarPanel panel )
        {
            _panel = panel;
        }

        /// <summary>
        /// Change state monitors<br/>
        /// 1:6.)  Process State Change
        /// </summary>
        public void StateChanged( Interop.PelvaVio.Client.SDK.IContextState state )
        {
            // Every state notification from the context is forwarded straight to the panel.
            _panel.OnStateChanged(state);
        }
    }

}
