using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that shows the user's notifications.
    /// </summary>
    public class ViewMessagesButton : ImageLabelButton, IContextStateMonitor
    {
        public ViewMessagesButton()
        {
            Label = Resources.ViewMessagesButton;
            ToolTipText = Resources.ViewMessagesTooltip;
            // the artwork has no disabled picture of this button
            SetImages(ClientArtwork.btn_notify_48, ClientArtwork.btn_notify_48_down, ClientArtwork.btn_notify_48_hot, ClientArtwork.btn_notify_48);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState == ClientConnectionState.Connected;
            Enabled = state.CanViewMessages;
        }
    }
}
