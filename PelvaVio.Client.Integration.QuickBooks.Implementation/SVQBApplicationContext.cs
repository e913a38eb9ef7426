/*
 * Implements the COM-facing upload operations for one QuickBooks company file. Construction reads
 * the company's stored application-context value and builds an AccessContext from it and the
 * session token. Each Upload method then picks a target through either QBTransactionContext (a
 * transaction's folder) or InboxFolerContext (the inbox folder) and hands the folder id, metadata,
 * path and text to UploadManager. Local-file methods first check that the file exists, online
 * methods first check that the URI is absolute and well formed, and overloads without a name and
 * description use the context's automatic values. Pending uploads defer the work to
 * SVPendingUpload.
 */
using System;
using Interop.SVClientIntegration;
using System.Runtime.InteropServices;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using BelnoRen.Client;
using System.IO;
using PelvaVio.Core.Services;
using System.Web;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Core.Log;
using Interop.QBFC7;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    [Guid("aa66a1be-6ef6-41b1-a256-acbace26f088")]
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class SVQBApplicationContext : ISVQBApplicationContext, IDisposable
    {
        private const string _belnoRenOwnerId = "{DA845F2E-652D-4909-B164-96529648D9BF}";
        private string _companyFilePath;
        private string _companyAssociationId;
        private BelnoRenContext _context;
        private AccessContext _accessContext;
        private static ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// GetCompany runs before the AccessContext is built, and its exceptions are not covered by
        /// the log-and-rethrow block. The token is cast with as, so a token of another type reaches
        /// AccessContext as null.
        /// </summary>
        internal SVQBApplicationContext(string companyFilePath, BelnoRenContext context)
        {
            _context = context;
            _companyFilePath = companyFilePath;
            _companyAssociationId = GetCompany();
            try
            {
                _accessContext = new AccessContext(_companyAssociationId, _context.Token as AuthenticationToken);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while initializing Access Context", ex);
                throw;
            }
        }

        public void UploadDocument(string qbTransactionType, string qbTransactionId, string filePath, string documentName, string documentDescription)
        {
            AssertFileExists(filePath);
            QBTransactionContext qbc = new QBTransactionContext(_companyFilePath, filePath, qbTransactionType, qbTransactionId, _accessContext);
            // Arguments are evaluated left to right, so the folder lookup runs, and can throw,
            // before the metadata is read.
            Upload(qbc.MappedParentFolerId, qbc.MetaDataEntry, filePath, documentName, documentDescription);
        }

        public void UploadDocument(string qbTransactionType, string qbTransactionId, string filePath)
        {
            AssertFileExists(filePath);
            QBTransactionContext qbc = new QBTransactionContext(_companyFilePath, filePath, qbTransactionType, qbTransactionId, _accessContext);
            // AutoDescription reads the standard variables, so this overload queries the company
            // file for the transaction's details before uploading.
            Upload(qbc.MappedParentFolerId, qbc.MetaDataEntry, filePath, qbc.AutoName, qbc.AutoDescription);
        }

        public void UploadDocumentToInbox(string filePath)
        {
            AssertFileExists(filePath);
            InboxFolerContext fc = new InboxFolerContext(_accessContext, filePath);
            Upload(fc.InboxFolerId, fc.MetaDataEntry, filePath, fc.AutoName, fc.AutoDescription);
        }

        public void UploadDocumentToInbox(string filePath, string documentName, string documentDescription)
        {
            AssertFileExists(filePath);
            InboxFolerContext fc = new InboxFolerContext(_accessContext, filePath);
            Upload(fc.InboxFolerId, fc.MetaDataEntry, filePath, documentName, documentDescription);
        }

        public void UploadAnOnlineDocument(string qbTransactionType, string qbTransactionId, string Uri)
        {
            ValidateUri(Uri);
            // The context receives a local path made from the URI only for naming; the upload
            // itself uses the original URI string.
            QBTransactionContext qbc = new QBTransactionContext(_companyFilePath, ConvertToLocalPath(Uri), qbTransactionType, qbTransactionId, _accessContext);
            UploadOnline(qbc.MappedParentFolerId, qbc.MetaDataEntry, Uri, qbc.AutoName, qbc.AutoDescription);
        }

        public void UploadAnOnlineDocument(string qbTransactionType, string qbTransactionId, string Uri, string documentName, string documentDescription)
        {
            ValidateUri(Uri);
            QBTransactionContext qbc = new QBTransactionContext(_companyFilePath, ConvertToLocalPath(Uri), qbTransactionType, qbTransactionId, _accessContext);
            UploadOnline(qbc.MappedParentFolerId, qbc.MetaDataEntry, Uri, documentName, documentDescription);
        }

        public void UploadAnOnlineDocumentToInbox(string Uri)
        {
            ValidateUri(Uri);
            InboxFolerContext fc = new InboxFolerContext(_accessContext, ConvertToLocalPath(Uri));
            UploadOnline(fc.InboxFolerId, fc.MetaDataEntry, Uri, fc.AutoName, fc.AutoDescription);
        }

        public void UploadAnOnlineDocumentToInbox(string Uri, string documentName, string documentDescription)
        {
            ValidateUri(Uri);
            InboxFolerContext fc = new InboxFolerContext(_accessContext, ConvertToLocalPath(Uri));
            UploadOnline(fc.InboxFolerId, fc.MetaDataEntry, Uri, documentName, documentDescription);
        }

        public ISVQBPendingUpload CreatePendingDocumentUpload(string filePath)
        {
            // No file check happens here; the path is stored and used at commit time.
            return new SVPendingUpload(_companyFilePath, _context, _accessContext, filePath, false);
        }

        public ISVQBPendingUpload CreatePendingOnlineDocumentUpload(string Uri)
        {
            return new SVPendingUpload(_companyFilePath, _context, _accessContext, Uri, true);
        }

        private string GetCompany()
        {
            ICompanyRet company = null;
            using (IQBDataAccess dataAccess = CreateQBDataAccess(_companyFilePath))
            {
                company = dataAccess.GetCompany(_belnoRenOwnerId);
            }
            // A missing company, or a company with no data extensions, yields an empty id. A list
            // with no matching entry throws the not-registered exception.
            if (company == null || company.DataExtRetList == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < company.DataExtRetList.Count; i++)
            {
                IDataExtRet data = company.DataExtRetList.GetAt(i);
                // Ids are compared as parsed Guids, so braces and letter case in the stored owner
                // id do not affect the match. The value of the first matching entry named
                // "AppContext" is returned.
                Guid g = new Guid(data.OwnerID.GetValue());
                if (g.Equals(new Guid(_belnoRenOwnerId)) && data.DataExtName.GetValue() == "AppContext")
                {
                    return data.DataExtValue.GetValue();
                }
            }
            throw new ELTABEX_CompanyNotRegisterException();
        }

        private IQBDataAccess CreateQBDataAccess(string companyFilePath)
        {
            QBVersion version = null;
            return ServiceManager.Instance.Get<IQBDataLayer>().Create(companyFilePath, ref version);
        }

        private void Upload(string parentId,MetaData metaData, string filePath, string documentName, string documentDescription)
        {
            try
            {
                // The using block disposes the manager, releasing its upload record, splitter and
                // temporary file whether or not the upload succeeds; errors are logged and
                // rethrown.
                using (UploadManager uploader = new UploadManager(parentId, metaData, filePath, documentName, documentDescription, _context))
                {
                    uploader.Upload();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while uploading document", ex);
                throw;
            }
        }

        private void UploadOnline(string parentId, MetaData metaData, string Uri, string documentName, string documentDescription)
        {
            try
            {
                // Online uploads send only the URI and the document details; no local file is read
                // or split.
                using (UploadManager uploader = new UploadManager(parentId, metaData, Uri, documentName, documentDescription, _context))
                {
                    uploader.UploadOnline();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while uploading document", ex);
                throw;
            }
        }
        #region IDisposable Members

        void IDisposable.Dispose()
        {
        }

        #endregion

        #region Private methods

        private void AssertFileExists(string filePath)
        {
            if (!File.Exists(filePath))
            {
                Logger.ErrorFormat("Specified file {0} does not exist", filePath);
                // The wrapped FileNotFoundException carries the default message and the missing
                // path as its FileName.
                throw new ELTABEX_FileNotFoundException(new FileNotFoundException(new FileNotFoundException().Message, filePath));
            }
        }
        #endregion
        private void ValidateUri(string URi)
        {
            ELTABEX_InvalidUriException.Assert(Uri.IsWellFormedUriString(URi, UriKind.Absolute), URi);
        }
        private string ConvertToLocalPath(string URi)
        {
            Uri uri = new Uri(URi);
            return Uri.UnescapeDataString(uri.LocalPath);
        }
    }
}
