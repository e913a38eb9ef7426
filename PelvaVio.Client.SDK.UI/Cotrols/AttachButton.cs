using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that attaches a document to the current item; enabled while the item accepts attachments.
    /// </summary>
    public class AttachButton : ImageLabelButton, IContextStateMonitor
    {
        public AttachButton()
        {
            Label = Resources.AttachButton;
            ToolTipText = Resources.AttachButtonTooltip;
            SetImages(ClientArtwork.attach_48, ClientArtwork.attach_48_down, ClientArtwork.attach_48_hot, ClientArtwork.attach_48_dis);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState == ClientConnectionState.Connected && state.AssociationState != ContextAssociationState.Unassociated;
            Enabled = state.CanAttach;
        }
    }
}
