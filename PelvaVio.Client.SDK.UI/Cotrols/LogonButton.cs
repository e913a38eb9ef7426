using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that asks the running client to sign in; shown while the client is not
    /// connected, enabled while the network is up.
    /// </summary>
    public class LogonButton : ImageLabelButton, IContextStateMonitor
    {
        public LogonButton()
        {
            Label = Resources.SignInText;
            ToolTipText = Resources.SignInTooltip;
            SetImages(ClientArtwork.btn_signin_48, ClientArtwork.btn_signin_48_down, ClientArtwork.btn_signin_48_hot, ClientArtwork.btn_signin_48_dis);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState != ClientConnectionState.Connected;
            Enabled = (state.ConnectionState & ClientConnectionState.NetworkDown) == 0;
        }
    }
}
