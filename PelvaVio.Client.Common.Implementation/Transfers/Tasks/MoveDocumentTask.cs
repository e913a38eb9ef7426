/*
 * Commits and saves a document move as a transfer task, and announces completion with a move event
 * unless the task was created silent.
 */
using System;
using Csla;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers.Tasks
{
    class MoveDocumentTask : BaseTransferTask
    {
        readonly MoveDocument _document;
        readonly bool _silent;

        public MoveDocumentTask(MoveDocument document, bool silent)
        {
            _document = document;
            _silent = silent;
        }

        protected override void PerformTask(Action<int> progress)
        {
            // ApplyEdit closes the pending edit on the business object before Save persists it;
            // the progress callback is never reported to.
            _document.ApplyEdit();
            _document.Save();
        }

        protected override void Success()
        {
            if (!_silent)
                MoveCompleteEventArgs.Publish(this, new MoveDetails(_document));
        }
    }
}
