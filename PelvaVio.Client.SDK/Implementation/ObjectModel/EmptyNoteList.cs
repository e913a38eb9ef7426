/*
 * Null-object note list that holds no notes: the count is zero, the title is empty, adding is not
 * allowed, and lookups return null. AddNote throws InvalidOperationException and Refresh does
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class EmptyNoteList : IContextNoteList
    {
        #region IContextNoteList Members

        /// <summary>
        /// Throws rather than ignoring the note, consistent with CanAddNote returning false.
        /// </summary>
        void IContextNoteList.AddNote(bool urgent, string title, string messageBody)
        {
            throw new InvalidOperationException();
        }

        string IContextNoteList.AutoTitle
        {
            get { return string.Empty; }
        }

        bool IContextNoteList.CanAddNote
        {
            get { return false; }
        }

        int IContextNoteList.Count
        {
            get { return 0; }
        }

        IContextNote IContextNoteList.TryGetById(string id)
        {
            return null;
        }

        IContextNote IContextNoteList.TryGetByOrdinal(int ordinal)
        {
            return null;
        }

        void IContextNoteList.Refresh()
        { }

        #endregion
    }
}
