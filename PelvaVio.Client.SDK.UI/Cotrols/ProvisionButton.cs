using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that links the host's company to a vault folder; shown while the company has none.
    /// </summary>
    public class ProvisionButton : ImageLabelButton, IContextStateMonitor
    {
        public ProvisionButton()
        {
            Label = Resources.AddCompany;
            ToolTipText = Resources.AddCompanyTooltip;
            SetImages(ClientArtwork.folder_add_48, ClientArtwork.folder_add_48_down, ClientArtwork.folder_add_48_hot, ClientArtwork.folder_add_48_dis);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState == ClientConnectionState.Connected && state.AssociationState == ContextAssociationState.Unassociated;
            Enabled = state.AssociationState == ContextAssociationState.Unassociated;
        }
    }
}
