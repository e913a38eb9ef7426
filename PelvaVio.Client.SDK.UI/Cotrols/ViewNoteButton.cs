/*
 * Toolbar button for the current item's note, shown while connected to an associated item and
 * enabled by CanViewNote. StateChanged looks only at the first note and passes two flags to
 * ShowNote: whether that note has a description, and whether it is urgent. ShowNote sets the
 * caption and the picture set together from those flags, and urgency wins over the plain has-note
 * state.
 */
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    /// <summary>
    /// Toolbar button that shows the note of the current item. Its caption and picture tell
    /// whether the item has a note, and whether it is urgent.
    /// </summary>
    public class ViewNoteButton : ImageLabelButton, IContextStateMonitor
    {
        public ViewNoteButton()
        {
            ToolTipText = Resources.ViewNoteTooltip;
            // The no-note caption and pictures stay until the first state change.
            ShowNote(false, false);
        }

        public void StateChanged(IContextState state)
        {
            Visible = state.ConnectionState == ClientConnectionState.Connected && state.AssociationState != ContextAssociationState.Unassociated;
            Enabled = state.CanViewNote;

            IContextNoteList notes;
            IContextNote note = null;
            // A note with a null or empty description counts as no note, so an urgent but blank
            // note shows the none state.
            bool hasNote = state.TryGetNotes(out notes) && notes.Count > 0 && notes.TryGetByOrdinal(0, out note)
                && !string.IsNullOrEmpty(note.Description);
            // Urgent is read only when hasNote is true, and hasNote is true only after the
            // description of the fetched note was checked.
            ShowNote(hasNote, hasNote && note.Urgent);
        }

        private void ShowNote(bool hasNote, bool urgent)
        {
            // Callers pass urgent as true only together with hasNote, so checking it first gives
            // urgency precedence.
            if (urgent)
            {
                Label = Resources.ViewNoteButton(Resources.NoteStatusUrgent);
                SetImages(ClientArtwork.note_urgent_48, ClientArtwork.note_urgent_48_down, ClientArtwork.note_urgent_48_hot, ClientArtwork.note_urgent_48_dis);
            }
            else if (hasNote)
            {
                Label = Resources.ViewNoteButton(Resources.NoteStatusNormal);
                SetImages(ClientArtwork.note_normal_full_48, ClientArtwork.note_normal_full_48_down, ClientArtwork.note_normal_full_48_hot, ClientArtwork.note_normal_full_48_dis);
            }
            else
            {
                Label = Resources.ViewNoteButton(Resources.NoteStatusNone);
                SetImages(ClientArtwork.note_normal_48, ClientArtwork.note_normal_48_down, ClientArtwork.note_normal_48_hot, ClientArtwork.note_normal_48_dis);
            }
        }
    }
}
