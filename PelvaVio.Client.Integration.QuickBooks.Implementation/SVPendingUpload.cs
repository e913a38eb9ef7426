/*
 * Batches several QuickBooks transaction associations for a single document and uploads the
 * document once. Callers add associations one at a time, each built from a fresh
 * QBTransactionContext and validated. CommitUpload then sends the file using the first
 * association's folder, metadata, name and description, and copies the uploaded document to the
 * remaining associations, deleting it again if any step fails. InboxFolerContext supplies the
 * folder, default name, description and empty metadata for uploads that go to the inbox folder
 * instead of to a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BelnoRen.Client;
using PelvaVio.Client.Integration.BusinessObjects;
using System.Runtime.InteropServices;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Core.Log;
using System.IO;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    [Guid("E56362E8-9289-455B-861C-4E320B667DE3")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class SVPendingUpload : Interop.SVClientIntegration.ISVQBPendingUpload, IDisposable
    {
        private string _fileUri;
        private bool _isOnlineDocument;
        private BelnoRenContext _svContext;
        private string _companyFilePath;
        private AccessContext _accessContext;

        private List<TransactionAssociation> _transactionAssociations = new List<TransactionAssociation>();

        internal SVPendingUpload(string companyFilePath, BelnoRenContext svContext, AccessContext accessContext, string fileUri, bool isOnlineDocument)
        {
            _companyFilePath = companyFilePath;
            _svContext = svContext;
            _fileUri = fileUri;
            _isOnlineDocument = isOnlineDocument;
            _accessContext = accessContext;
        }

        public void AddTransactionAssociation(string qbTransactionType, string qbTransactionId)
        {
           InternalAddTransactionAssociation(qbTransactionType, qbTransactionId, null, null);
        }

        public void AddTransactionAssociation(string qbTransactionType, string qbTransactionId, string documentName, string documentDescription)
        {
            InternalAddTransactionAssociation(qbTransactionType, qbTransactionId, documentName, documentDescription);
        }

        private void InternalAddTransactionAssociation(string qbTransactionType, string qbTransactionId, string documentName, string documentDescription)
        {
            // For online documents the URI is unescaped as a whole before use, so a file name such
            // as "a%20b.pdf" becomes "a b.pdf" when AutoName reads it.
            string txnFilePath = _isOnlineDocument ? Uri.UnescapeDataString(_fileUri) : _fileUri;
            QBTransactionContext qbc = new QBTransactionContext(_companyFilePath, txnFilePath, qbTransactionType, qbTransactionId, _accessContext);
            // A clone is edited so the context's cached entry stays as built. A null or empty name
            // or description falls back to the automatic value.
            TransactionAssociation ta = qbc.TransactionAssociationEntry.Clone();
            ta.Name = string.IsNullOrEmpty(documentName) ? qbc.AutoName : documentName;
            ta.Description = string.IsNullOrEmpty(documentDescription) ? qbc.AutoDescription : documentDescription;

            // The entry is added only after Validate returns, so the list holds only associations
            // that passed validation.
            TransactionAssociationValidator validator = new TransactionAssociationValidator(ta);
            validator.Validate();
            _transactionAssociations.Add(ta);
        }

        private static ILog Logger = LogManager.GetLogger();
        public void CommitUpload()
        {
            // At least one association must have been added; otherwise the blank transaction id
            // exception is thrown.
            ELTABEX_BlankTransactionIdException.Assert(_transactionAssociations.Count > 0);
            try
            {
                using (UploadManager uploader = new UploadManager(_transactionAssociations[0].Parent, _transactionAssociations[0].MetaData, _fileUri, _transactionAssociations[0].Name, _transactionAssociations[0].Description, _svContext))
                {
                    // The rollback covers failures in the upload and in CopyTo alike. The uploaded
                    // record is deleted, then the error is logged here and again by the outer
                    // handler before it reaches the caller.
                    try
                    {
                        if (_isOnlineDocument)
                        {
                            uploader.UploadOnline();
                        }
                        else
                        {
                            uploader.Upload();
                        }
                        // The first association was used for the upload itself, so only the rest
                        // are passed to CopyTo. This also shortens the stored list by one.
                        _transactionAssociations.RemoveAt(0);
                        uploader.CopyTo(_transactionAssociations.ToArray());
                    }
                    catch (Exception ex)
                    {
                        // Rollback
                        uploader.RollBackUpload();
                        Logger.Error("Error while uploading document", ex);
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while uploading document", ex);
                throw;
            }
        }

        void IDisposable.Dispose()
        {

        }
    }

    internal class InboxFolerContext
    {
        private AccessContext _accessContext;
        private string _inboxFolerId;
        private string _filePath;
        internal string InboxFolerId { get {
            // The folder id is looked up once and then cached. If no "PelvaVio-Inbox" association
            // exists, the folder-association exception is thrown.
            if (string.IsNullOrEmpty(_inboxFolerId) && !_accessContext.TryGetAssociationFolder("PelvaVio-Inbox", out _inboxFolerId))
            {
                throw new ELTABEX_FolderAssociationNotFoundException();
            }
            return _inboxFolerId;
        } }

        internal string AutoName { get {
            string name = System.IO.Path.GetFileName(_filePath);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            // Used when the path has no file name part; the resource format receives "Inbox" as
            // its argument.
            return Resources.InboxDocumentAutoName("Inbox");
        } }

        internal string AutoDescription { get {
            // The description combines "Inbox" with the name of the access context's application.
            return Resources.InboxAutoDescription("Inbox", _accessContext.AppContextInfo.Name);
        } }

        /// <summary>
        /// Each inbox context starts with a new, empty MetaData.
        /// </summary>
        private MetaData _metaData = new MetaData();
        internal MetaData MetaDataEntry { get { return _metaData; } }

        internal InboxFolerContext(AccessContext accessContext, string filePath)
        {
            _accessContext = accessContext;
            _filePath = filePath;
        }
    }
}
