/*
 * Null-object document list, exposed through ContextDocumentList.Empty, that holds no documents
 * and allows nothing. Queries return empty strings, false, zero, NoSortOrder or null, while every
 * attach, move and copy call throws InvalidOperationException. Refresh and the SortOrder setter do
 * nothing, so callers can use it in place of a real list without null checks.
 */
using System;
using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class EmptyDocumentList   : IContextDocumentList
    {
        #region IContextDocumentList Members

        /// <summary>
        /// Attaching of any kind, with or without a result, throws here; callers should check
        /// CanAttach, which is always false, first.
        /// </summary>
        void IContextDocumentList.AttachDocument(string title, string description, string fileName, IProgressMonitor progress)
        {
            throw new InvalidOperationException();
        }

        void IContextDocumentList.AttachDocuments(string description, string[] fileName, IProgressMonitor progress)
        {
            throw new InvalidOperationException();
        }

        string IContextDocumentList.AutoDescription
        {
            get { return string.Empty; }
        }

        string IContextDocumentList.AutoName
        {
            get { return string.Empty; }
        }

        bool IContextDocumentList.CanAttach
        {
            get { return false; }
        }

        /// <summary>
        /// Both permission checks return false for any document, including null.
        /// </summary>
        bool IContextDocumentList.CanMoveDocumentHere(IContextDocument document)
        {
            return false;
        }

        bool IContextDocumentList.CanCopyDocumentHere(IContextDocument document)
        {
            return false;
        }

        int IContextDocumentList.Count
        {
            get { return 0; }
        }

        /// <summary>
        /// Move and copy throw instead of silently ignoring the request.
        /// </summary>
        void IContextDocumentList.MoveDocumentHere(IContextDocument document)
        {
            throw new InvalidOperationException();
        }

        void IContextDocumentList.CopyDocumentHere(IContextDocument document)
        {
            throw new InvalidOperationException();
        }

        DocumentSortOrder IContextDocumentList.SortOrder
        {
            get { return DocumentSortOrder.NoSortOrder; }
            // The value is discarded; the getter keeps returning NoSortOrder.
            set { }
        }

        /// <summary>
        /// Lookups by id or ordinal always return null, matching a Count of zero.
        /// </summary>
        IContextDocument IContextDocumentList.TryGetById(string ordinal)
        {
            return null;
        }

        IContextDocument IContextDocumentList.TryGetByOrdinal(int ordinal)
        {
            return null;
        }

        IUploadDocumentList IContextDocumentList.AttachDocumentWithResult(string title, string description, string fileName, IProgressMonitor progress)
        {
            throw new InvalidOperationException();
        }

        IUploadDocumentList IContextDocumentList.AttachDocumentsWithResult(string description, string[] fileNames, IProgressMonitor progress)
        {
            throw new InvalidOperationException();
        }

        void IContextDocumentList.AttachOnlineDocument(string title, string description, string uri, IProgressMonitor progress)
        {
            throw new InvalidOperationException();
        }

        IUploadDocumentList IContextDocumentList.AttachOnlineDocumentWithResult(string title, string description, string uri, IProgressMonitor progress)
        {
            throw new InvalidOperationException();
        }

        void IContextDocumentList.Refresh()
        { }

        #endregion
    }
}
