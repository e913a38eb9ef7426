/*
 * Extends the work queue contract with a Commit step that takes a fix-up delegate.
 */
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Queue
{
    internal interface IPendingQueue : IWorkQueue
    {
        void Commit(FixUpOnCommitDelegate fixUp);
    }
}
