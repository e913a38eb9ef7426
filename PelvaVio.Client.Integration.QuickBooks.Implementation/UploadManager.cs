/*
 * Carries out one document upload using the session from BelnoRenContext. Upload copies a local
 * file to a managed temporary file and splits it into chunks sized by the server's thresholds. It
 * then saves an upload record describing the file and sends each chunk. UploadOnline instead saves
 * a record that points at a URI. CopyTo and RollBackUpload act on the record created by either
 * path, and Dispose releases the record, the chunks and the temporary file.
 */
using System;
using System.Runtime.InteropServices;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    [ComVisible(false)]
    internal class UploadManager : IDisposable
    {
        private MetaData _metaData;
        private IManagedTempFile _file;
        private FileSplitter _splitter;
        private BelnoRenContext _context;
        private FileChunkInformation _fci;
        private DocUpload _docUpload;
        private string _filePath;
        private string _documentName;
        private string _documentDescription;
        private string _parent;
        private static ILog Logger = LogManager.GetLogger();

        internal UploadManager(string parentId, MetaData metaData, string filePath, string documentName, string documentDescription, BelnoRenContext context)
        {
            _context = context;
            _parent = parentId;
            _filePath = filePath;
            _documentName = documentName;
            _documentDescription = documentDescription;
            _metaData = metaData;
        }

        internal void Upload()
        {
            _file = ServiceManager.Instance.Get<IManagedTempFileService>().CreateFrom(_filePath, true);
            // The compression and chunk thresholds come from the ServerInfo fetched at login.
            _splitter = new FileSplitter(_file, new FileSplitterConfiguration(_context.ServerInfo.CompressionThreshold, _context.ServerInfo.ChunkThreshold));
            _fci = _splitter.FileChunkInformation;

            _docUpload = DocUpload.New();
            _docUpload.Chunks = _fci.Chunks;
            // Convert.ToInt32 throws OverflowException if the chunk size exceeds the int range.
            _docUpload.ChunkSize = Convert.ToInt32(_fci.ChunkSize);
            _docUpload.Compressed = _fci.Compressed;
            _docUpload.ComputerId = ComputerId.LocalMachineId;
            _docUpload.Description = _documentDescription;
            _docUpload.MetaData = _metaData;
            _docUpload.Name = _documentName;
            _docUpload.OriginalLength = _fci.OriginalLength;
            _docUpload.OriginalPath = _filePath;
            _docUpload.Length = _fci.Length;
            _docUpload.ParentId = _parent;
            _docUpload.MimeType = FileTypeInfo.GetMimeType(_filePath);
            // The checksum is computed over the original file at _filePath, not over the temporary
            // copy or the chunks.
            _docUpload.MD5CheckSum = Hash.ComputeMD5(_filePath);
            // The record is saved before the chunk loop, and every DocChunk carries _docUpload.Id.
            _docUpload.Save(_context.Token as AuthenticationToken);

            for (int i = 0; i < _docUpload.Chunks; i++)
            {
                // Each chunk and its wrapper are disposed before the next index, so only one chunk
                // is open at a time.
                using (FileChunk chunk = _splitter[i])
                {
                    using (DocChunk docChunk = new DocChunk(_docUpload.Id, chunk))
                    {
                        DocUpload.Upload(docChunk, _context.Token as AuthenticationToken);
                    }
                }
            }
        }

        internal void UploadOnline()
        {
            _docUpload = new DocUpload();
            _docUpload.ComputerId = ComputerId.LocalMachineId;
            _docUpload.Description = _documentDescription;
            _docUpload.MetaData = _metaData;
            _docUpload.Name = _documentName;
            _docUpload.ParentId = _parent;
            _docUpload.DocumentUri = _filePath;
            // Here _filePath holds a URI, and new Uri throws for a relative one.
            _docUpload.OriginalPath = new Uri(_filePath).LocalPath;
            _docUpload.SaveAndUploadAnOnlineDocument(_context.Token as AuthenticationToken);
        }

        internal void CopyTo(TransactionAssociation[] transactionAssociations)
        {
            _docUpload.CopyTo(_context.Token as AuthenticationToken, transactionAssociations);
        }

        internal void RollBackUpload()
        {
            // Delete failures are logged and swallowed, including when no record was created yet,
            // so the caller's original exception is the one rethrown.
            try
            {
                _docUpload.Delete(_context.Token as AuthenticationToken);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Rollback Failed After DocUpload", ex);
            }
        }

        public void Dispose()
        {
            // Each field is nulled after release, so a second Dispose does nothing. The splitter's
            // Delete runs before it is disposed.
            if (_docUpload != null)
            {
                _docUpload.Dispose();
                _docUpload = null;
            }
            if (_splitter != null)
            {
                _splitter.Delete();
                _splitter.Dispose();
                _splitter = null;
            }
            if (_file != null)
            {
                ((IDisposable)_file).Dispose();
                _file = null;
            }
        }
    }
}
