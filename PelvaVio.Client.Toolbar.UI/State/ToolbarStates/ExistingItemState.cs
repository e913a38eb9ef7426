/*
 * Toolbar state for an item that already exists, as opposed to NewItemState. The toolbar is
 * enabled, the note and document buttons use the plain (non-pending) artwork, and tooltips are set
 * in the non-new mode.
 */
using PelvaVio.Client.Artwork;
using System.Windows.Forms;
using BelnoRen.Client;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class ExistingItemState : ActiveItemState
	{
		internal ExistingItemState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar, database, DataState.Existing)
		{
			EnableToolbar();
		}

		/// <summary>
		/// Maps each note state to a label and a four-image set (normal, down, hot, disabled); any
		/// other value throws BadStateTransitionException.
		/// </summary>
		protected override void SetNoteState(NoteState state)
		{
			switch (state)
			{
				case NoteState.Urgent:
					Toolbar.StickyNoteLabel = Resources.StickyNoteUrgent;
					Toolbar.StickyNoteButton.SetImages(ClientArtwork.note_urgent_48, ClientArtwork.note_urgent_48_down, ClientArtwork.note_urgent_48_hot, ClientArtwork.note_urgent_48_dis);
					break;
				case NoteState.Normal:
					Toolbar.StickyNoteLabel = Resources.StickyNoteAvailable;
					Toolbar.StickyNoteButton.SetImages(ClientArtwork.note_normal_full_48, ClientArtwork.note_normal_full_48_down, ClientArtwork.note_normal_full_48_hot, ClientArtwork.note_normal_full_48_dis);
					break;
				case NoteState.Empty:
					Toolbar.StickyNoteLabel = Resources.StickyNoteEmpty;
					Toolbar.StickyNoteButton.SetImages(ClientArtwork.note_normal_48, ClientArtwork.note_normal_48_down, ClientArtwork.note_normal_48_hot, ClientArtwork.note_normal_48_dis);
					break;
				default:
					throw new BadStateTransitionException();
			}
		}
		protected override void SetToolTips()
		{
			Toolbar.SetToolTip(false);
		}
		/// <summary>
		/// Reloads the details before forwarding them to this state, which NewItemState.Refresh
		/// does not do.
		/// </summary>
		public override ToolbarState Refresh()
		{
			Details.Refresh();
			return ForwardDetails(this);
		} 

		/// <summary>
		/// Attaching documents stays enabled for any count. Zero shows the ZeroDocuments label with
		/// the empty-folder images; a count of 3 shows "3" with the document-folder images.
		/// </summary>
		protected override void SetDocumentCount(int count)
		{
			SetAttachDocuments(true);

			if (count == 0)
			{
				Toolbar.DocCountLabel = Resources.ZeroDocuments;
				Toolbar.DocumentButton.SetImages(ClientArtwork.folder_empty_48, ClientArtwork.folder_empty_48_down, ClientArtwork.folder_empty_48_hot, ClientArtwork.folder_empty_48_dis);
			}
			else
			{
				Toolbar.DocCountLabel = count.ToString();
				Toolbar.DocumentButton.SetImages(ClientArtwork.folder_document_48, ClientArtwork.folder_document_48_down, ClientArtwork.folder_document_48_hot, ClientArtwork.folder_document_48_dis);
			}
		}
	}
}
