/*
 * State for an item not yet added. Like ExistingItemState it enables the toolbar, but it shows
 * pending note and document artwork and sets tooltips in the new-item mode. It leaves for
 * NoneItemState once the item's data is added.
 */
using PelvaVio.Client.Artwork;
using System.Windows.Forms;
using BelnoRen.Client;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
	internal sealed class NewItemState : ActiveItemState
	{
		internal NewItemState(IToolbarWindow toolbar, IApplicationContext database) : base(toolbar, database, DataState.New)
		{
			EnableToolbar();
		}

		/// <summary>
		/// Lets the base handle the added data, then always switches to NoneItemState, whatever the
		/// base returned.
		/// </summary>
		internal override ToolbarState AddData(IItemDataDetails details)
		{
			base.AddData(details);
			return new NoneItemState(Toolbar, Database);
		}

		protected override void SetNoteState(NoteState state)
		{
			switch (state)
			{
				case NoteState.Urgent:
					Toolbar.StickyNoteLabel = Resources.StickyNoteUrgent;
					Toolbar.StickyNoteButton.SetImages(ClientArtwork.note_urgent_pending_48, ClientArtwork.note_urgent_pending_48_down, ClientArtwork.note_urgent_pending_48_hot, ClientArtwork.note_urgent_pending_48_dis);
					break;
				case NoteState.Normal:
					Toolbar.StickyNoteLabel = Resources.StickyNoteAvailable;
					Toolbar.StickyNoteButton.SetImages(ClientArtwork.note_normal_full_pending_48, ClientArtwork.note_normal_full_pending_48_down, ClientArtwork.note_normal_full_pending_48_hot, ClientArtwork.note_normal_full_pending_48_dis);
					break;
				// An empty note uses the same non-pending images as ExistingItemState; only Urgent
				// and Normal have pending variants.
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
			Toolbar.SetToolTip(true);
		}


		/// <summary>
		/// Zero documents shows the empty-folder set. Any positive count shows the count with the
		/// pending document-folder images; for example, 2 shows "2".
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
				Toolbar.DocumentButton.SetImages(ClientArtwork.folder_document_pending_48, ClientArtwork.folder_document_pending_48_down, ClientArtwork.folder_document_pending_48_hot, ClientArtwork.folder_document_pending_48_dis);
			}
		}

		/// <summary>
		/// Forwards the current details without reloading them first.
		/// </summary>
		public override ToolbarState Refresh()
		{
			return ForwardDetails(this);
		}
	}
}
