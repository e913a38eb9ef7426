using System;
using System.Collections.Generic;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    using Core.Log;
    using Core.Services;
    using BusinessObjects;
    using Interfaces.Confirmations;
    using Core.Threading.Interfaces;
    using Core.Constants;
    using Core.Framework;

    /// <summary>
    /// A command to resume uploading a given set of files. It passes the file
    /// to the GetDocUploadInfo base type processing to retrieve the share report.
    /// This command is used when the application restarts and saves
    /// a list of queued files or paused files, or when it is re-connected.
    /// </summary>
    public class ResumeUploadCommand : GetDocUploadInfo
    {
        private ManagedResumeFileList _files;
        private ITransferQueue _queue;
        /// <summary>
        /// Passed to each UploadCommand; false unless the three-argument constructor is used.
        /// </summary>
        private bool _isSilent = false;

        #region Constructor

        internal ResumeUploadCommand(ManagedResumeFileList files, ITransferQueue queue) :
            base(files)
        {
            _files = files;
            _queue = queue;
        }

        internal ResumeUploadCommand(ManagedResumeFileList files, ITransferQueue queue, bool silent) :
            this(files, queue)
        {
            _isSilent = silent;
        }

        #endregion

        #region Public Methods

        protected override void Execute(List<KeyValuePair<IManagedResumeFile, DocUpload>> associated, List<IManagedResumeFile> unassociated)
        {
            // all of the un-associated files can be deleted
            foreach (IManagedResumeFile resume in unassociated)
                resume.SafeDelete();

            foreach (KeyValuePair<IManagedResumeFile, DocUpload> pair in associated)
            {
                // Each matched file becomes its own UploadCommand on the transfer queue, so the
                // files upload as separate transfers.
                UploadCommand task = new UploadCommand(pair.Value, pair.Key, _isSilent);
                _queue.Enqueue(new Core.Threading.Implementation.NullStatus(), task);
            }
        }

        /// <summary>
        /// Marks the given transfers as queued so they can be resumed again later
        /// </summary>
        /// <param name="list"></param>
        /// <param name="error"></param>
        protected override void OnError(ManagedResumeFileList list, Exception error)
        {
            // Resets the whole original file list, not just the list passed in, so every file in
            // this command can be picked up again on the next reconnect.
            _files.MoveToState(FileStatus.Queued);
        }

        #endregion

        static private ILog Logger = LogManager.GetLogger();
    }
}
