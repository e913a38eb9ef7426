using System;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using CommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    /// <summary>
    /// Exposes the folder's single sticky note as a list of zero or one items.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ContextNoteList : ComInstanceBase, IContextNoteList
    {
        private readonly ItemDetailInfo _details;

        public ContextNoteList(ItemDetailInfo details)
        {
            _details = details;
        }

        /// <summary>
        /// Re-Queries the server to retrieve the latest view of the folders
        /// available to the current user.
        /// </summary>
        public void Refresh()
        {
            _details.Refresh();
        }

        /// <summary>
        /// Add a new note to the current folder.
        /// </summary>
        /// <param name="urgent">Is this a note that should be flagged urgent</param>
        /// <param name="title">Subject line (1st line on the sticky note)</param>
        /// <param name="messageBody">Body message (rest of the lines on the sticky note)</param>
        public void AddNote(bool urgent, String title, String messageBody)
        {
            // Adding overwrites the folder's existing note; there is never more than one.
            NoteInfo note = _details.Note;
            note.Urgent = urgent;
            note.Description = title;
            note.Content = messageBody;

            note.ApplyEdit();
            note.Save();

            // Refreshing updates NoteStatus, so Count reflects the new note.
            _details.Refresh();
        }

        /// <summary>
        /// Gets a value that determines whether the current user is allowed to 
        /// add a new note to the current folder (CurrentFolder).
        /// </summary>
        public bool CanAddNote { get { return true; } }

        /// <summary>
        /// Gets the number of notes that exist in the folder.
        /// </summary>
        public int Count
        {
            // 1 unless the folder has no note (None); there is never more than one.
            get { return _details.NoteStatus == CommonTypes.StickyNoteStatus.None ? 0 : 1; }
        }

        /// <summary>
        /// Gets the default title for a note based on current folder of this IContextNoteList object.
        /// </summary>
        public string AutoTitle
        {
            get { return _details.AutoDescription; }
        }

        /// <summary>
        /// Returns the IContextNote at the specified index in the collection.  If
        /// the index is not valid, the method returns NULL/Nothing.
        /// </summary>
        public IContextNote TryGetByOrdinal(int ordinal)
        {
            // Only index 0 is valid, and only while a note exists; negative or larger indexes give
            // null.
            return ordinal < Count && ordinal == 0 ? new ContextNote(_details, _details.Note) : null;
        }

        /// <summary>
        /// Returns the IContextNote at the specified ID in the collection.  If
        /// the index is not valid, the method returns NULL/Nothing.
        /// </summary>
        public IContextNote TryGetById(string id)
        {
            // A fresh wrapper is returned on each call, so two lookups never give the same
            // instance.
            return id == _details.Note.ApplicationId ? new ContextNote(_details, _details.Note) : null;
        }
    }
}
