/*
 * Abstract context for a document-management task bound to one queue. It stores the QueueName
 * given at construction and derives the user context and a silent variant of the queue from it.
 * Permissions, the document list, refresh, attach requests, upload creation and operation metadata
 * are all left to subclasses.
 */
using System.ComponentModel;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using System.Windows.Forms;
using BelnoRen;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public abstract class DocManagementTaskContext : IUITaskContext, IDocumentContext, IPermissionContext, IDocManagementTask, IHaveUserContext
    {
        #region Construction

        /// <summary>
        /// Defaults the dispatched task to CommonTasks.DocList; use the three-argument overload to
        /// name another task.
        /// </summary>
        public DocManagementTaskContext(IWin32Window owner, QueueName queue)
            : base(owner, CommonTasks.DocList)
        {
            _queue = queue;
        }

        public DocManagementTaskContext(IWin32Window owner, QueueName queue, CommonTasks task)
            : base(owner, task)
        {
            _queue = queue;
        }

        #endregion

        /// <summary>
        /// Read through Queue on every access, so it reflects whatever Queue.Context returns at
        /// that moment.
        /// </summary>
        public IUserContext Context
        {
            get { return Queue.Context; }
        }

        private QueueName _queue;

        public QueueName Queue
        {
            // Hidden keeps the Windows Forms designer from serializing this property.
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            get { return _queue; }
        }

        /// <summary>
        /// MakeSilent is called on each get and its result is not stored in _queue.
        /// </summary>
        public QueueName SilentQueue
        {
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            get { return _queue.MakeSilent(); }
        }

        #region IPermissionContext

        public abstract bool Read { get; }
        public abstract bool Write { get; }
        public abstract bool Create { get; }
        public abstract bool Delete { get; }

        #endregion

        #region IDocManagementTask

        public abstract DocUpload CreateDocUpload();
        public abstract IDocInfoEnumerator Documents { get; }
        public abstract void Refresh();
        public abstract void RequestAttach();
        #endregion

        #region Implementation
        public abstract string OperationType { get; }
        #endregion

        public abstract string OperationName { get; }
        public abstract string GetFolderId();
        public abstract bool Enabled { get; }
    }
}
