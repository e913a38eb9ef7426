using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that moves a document from the inbox to the current item.
    /// </summary>
    public class ViewInboxButton : ImageLabelButton, IContextStateMonitor
    {
        public ViewInboxButton()
        {
            Label = Resources.ViewInboxButton;
            ToolTipText = Resources.ViewInboxTooltip;
            SetImages(ClientArtwork.btn_inbox_48, ClientArtwork.btn_inbox_48_down, ClientArtwork.btn_inbox_48_hot, ClientArtwork.btn_inbox_48_dis);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState == ClientConnectionState.Connected;
            Enabled = state.CanViewInbox;
        }
    }
}
