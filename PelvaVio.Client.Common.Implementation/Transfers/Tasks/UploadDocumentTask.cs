/*
 * Turns a batch of document uploads into single-attachment uploads and hands each one to a start
 * callback supplied by the caller. SplitUploads keeps an upload with at most one attachment,
 * naming it from its file when needed, and splits larger ones into one cloned upload per
 * attachment. Execute starts every resulting upload in order, with the same status sink and silent
 * flag. Only afterwards does it report the attachments that could not be split.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen.Client;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Implementation.Transfers.Tasks
{
    class UploadDocumentTask : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        
        public delegate void StartDocUpload(DocUpload upload, IStatusComplete status, bool silent);
        
        readonly StartDocUpload _startDocUpload;
        readonly DocUpload[] _documents;
        readonly bool _silent;
        
        public UploadDocumentTask(StartDocUpload startDocUpload, DocUpload[] documents, bool silent)
        {
            _startDocUpload = startDocUpload;
            _documents = documents;
            _silent = silent;
        }

        public void Dispose()
        {
        }

        public void Execute(IStatusComplete status)
        {
            var errors = new List<string>();
            // Splitting finishes before any upload starts, so a failure on one attachment does not
            // stop the others.
            var documents = new List<DocUpload>(SplitUploads(_documents, errors));
         
            foreach (var document in documents)
            {
                _startDocUpload(document, status, _silent);
            }

            // The messages are joined one per line and passed with the condition that nothing
            // failed, after every successful upload has already been started.
            SomeFilesFailedException.Assert(errors.Count == 0, string.Join(Environment.NewLine, errors.ToArray()));
        }

        internal static IList<DocUpload> SplitUploads(DocUpload[] originals, List<string> errors)
        {
            List<DocUpload> newUploads = new List<DocUpload>();

            foreach (DocUpload upload in originals)
            {
                // Uploads with zero attachments also take this branch and are passed on unchanged.
                if (upload.DocAttachments.Count <= 1)
                {
                    if (upload.IsNameEmpty)
                    {
                        foreach (var attachment in upload.DocAttachments)
                        {
                            // The file name becomes the upload name only when the path is known,
                            // automatic naming is not enforced, and the file is not in managed
                            // temp storage; e.g. an original path ending in a.pdf yields the name
                            // a.pdf.
                            if (!string.IsNullOrEmpty(attachment.File.OriginalPath) &&
                                !upload.UseOnlyAutoName &&
                                !ServiceManager.Get<IManagedTempFileService>().IsTempPath(attachment.File.OriginalPath))
                            {
                                upload.Name = Path.GetFileName(attachment.File.OriginalPath);
                            }
                        }
                    }

                    newUploads.Add(upload);
                }
                else
                {
                    for (int i = 0; i < upload.DocAttachments.Count; i++)
                    {
                        var tempAttachment = upload.DocAttachments[i];
                        // The original's slot is emptied before cloning, so the original no longer
                        // refers to the moved attachment when it is disposed below.
                        upload.DocAttachments[i] = DocAttachment.New();

                        try
                        {
                            var newUpload = upload.Clone();
                            newUpload.DocAttachments.Clear();
                            newUpload.DocAttachments.Add(tempAttachment);
                            newUpload.Name = Path.GetFileName(tempAttachment.File.OriginalPath);
                            newUploads.Add(newUpload);
                        }
                        catch (System.Exception e)
                        {
                            // A failed attachment is logged and recorded, and the loop moves on to
                            // the next one.
                            var message = $"Can not upload {tempAttachment.File.OriginalPath}: {e.Message}";
                            Logger.Error(message, e);
                            errors.Add(message);
                        }
                    }
                    upload.Dispose();
                }
            }

            return newUploads;
        }
    }
}
