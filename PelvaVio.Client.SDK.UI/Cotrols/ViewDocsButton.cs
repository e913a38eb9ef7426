/*
 * Toolbar button for the current item's documents, shown only while connected to an associated
 * item and enabled by CanViewDocuments. On each state change it picks one of three picture sets:
 * the empty folder when the document list can't be read or has no entries, the pending folder when
 * any document is PendingResume, and the plain document folder otherwise.
 */
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that shows the documents of the current item. Its picture tells whether the
    /// item has documents, and whether one of them is still uploading.
    /// </summary>
    public class ViewDocsButton : ImageLabelButton, IContextStateMonitor
    {
        public ViewDocsButton()
        {
            Label = Resources.ViewDocumentsButton;
            ToolTipText = Resources.ViewDocumentsTooltip;
            // The empty-folder pictures stay in place until the first StateChanged call.
            SetImages(ClientArtwork.folder_empty_48, ClientArtwork.folder_empty_48_down, ClientArtwork.folder_empty_48_hot, ClientArtwork.folder_empty_48_dis);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState == ClientConnectionState.Connected && state.AssociationState != ContextAssociationState.Unassociated;
            Enabled = state.CanViewDocuments;

            IContextDocumentList documents;
            // A failed TryGetDocuments is treated the same as an empty list.
            if (!state.TryGetDocuments(out documents) || documents.Count == 0)
            {
                SetImages(ClientArtwork.folder_empty_48, ClientArtwork.folder_empty_48_down, ClientArtwork.folder_empty_48_hot, ClientArtwork.folder_empty_48_dis);
                return;
            }

            bool pending = false;
            // The loop ends at the first pending document. A document that can't be fetched by
            // ordinal counts as not pending, and the next ordinal is tried.
            for (int i = 0; i < documents.Count && !pending; i++)
            {
                IContextDocument document;
                pending = documents.TryGetByOrdinal(i, out document) && document.DocumentState == DocumentState.PendingResume;
            }

            if (pending)
                SetImages(ClientArtwork.folder_document_pending_48, ClientArtwork.folder_document_pending_48_down, ClientArtwork.folder_document_pending_48_hot, ClientArtwork.folder_document_pending_48_dis);
            else
                SetImages(ClientArtwork.folder_document_48, ClientArtwork.folder_document_48_down, ClientArtwork.folder_document_48_hot, ClientArtwork.folder_document_48_dis);
        }
    }
}
