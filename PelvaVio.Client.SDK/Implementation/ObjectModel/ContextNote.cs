using System;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{

    /// <summary>
    /// NOTE: This implementation of the IContextNote is proof of concept and might not be complete for all cases.  Feedback is welcome.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]   
    public class ContextNote : ComInstanceBase, IContextNote
    {
        /// <summary>
        /// A folder holds at most one sticky note; this wraps it together with the folder details,
        /// which are refreshed after any change.
        /// </summary>
        private readonly ItemDetailInfo _details;
        private readonly NoteInfo _note;

        public ContextNote(ItemDetailInfo details, NoteInfo note)
        {
            _details = details;
            _note = note;
        }

        /// <summary>
        /// Gets the ID of the note.
        /// </summary>
        public string Id { get { return _note.ApplicationId; } }

        /// <summary>
        /// Gets the subject of the note.
        /// </summary>
        public string Name { get { return _note.Description; } }

        /// <summary>
        /// Gets the body of the note.
        /// </summary>
        public string Description { get { return _note.Content; } }

        /// <summary>
        /// Notes never get system-generated names or descriptions.
        /// </summary>
        public bool HasAutoName { get { return false; } }

        public bool HasAutoDescription { get { return false; } }

        /// <summary>
        /// Gets the date the note was created.
        /// </summary>
        public DateTime CreatedOn { get { return _note.LastModified; } }

        /// <summary>
        /// Gets the date that the note was last local and remote change was made.
        /// (for example, if you rename the note, this value will be updated to the current date/time)
        /// </summary>
        public DateTime ModifiedOn { get { return _note.LastModified; } }

        /// <summary>
        /// Gets a value indicating that the note was marked urgent.
        /// </summary>
        public bool Urgent { get { return _note.Urgent; } }

        /// <summary>
        /// Gets a value indicating whether the current user has permission to delete this document.
        /// </summary>
        public bool CanDelete { get { return true; } }

        /// <summary>
        /// Deletes the current note. 
        /// </summary>
        public void Delete()
        {
            // The note is deleted by saving it blank and not urgent, not by removing a record.
            this.Edit(false, string.Empty, string.Empty);
            _details.Refresh();
        }

        /// <summary>
        /// Gets a value indicating whether the current user has permission update the
        /// properties of this note.
        /// </summary>
        public bool CanEdit { get { return true; } }

        /// <summary>
        /// If the current CanUpdate is true then update the properties of the current document.
        /// (Otherwise generate an exception)
        /// </summary>
        public void Edit(bool urgent, string newName, string newDescription)
        {
            // Name maps to the note's Description and description to its Content, matching the
            // getters above.
            _note.Urgent = urgent;
            _note.Description = newName;
            _note.Content = newDescription;

            _note.ApplyEdit();
            _note.Save();

            _details.Refresh();
        }
    }
}
