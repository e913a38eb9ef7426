using System;
using System.ComponentModel;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using System.Windows.Forms;
using PelvaVio.Core;
using PelvaVio.Core.Status;
using System.Threading;
using PelvaVio.Core.Threading.Implementation;
using BelnoRen;


namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    /// <summary>
    /// Base context for attach and upload tasks. It holds the target queue and the inbox details,
    /// and subclasses supply the document and the operation text.
    /// </summary>
    public abstract class DocUploadTaskContext : IUITaskContext, IDocUploadTask
    {
        private QueueName _queue;
        
        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="queue">The name of the upload queue document will be put in.</param>
        protected DocUploadTaskContext(IWin32Window owner, QueueName queue)
            : base(owner, CommonTasks.Attach)
        {
            _queue = queue;
        }

        /// <summary>
        /// Constructor with a named task
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="queue">The name of the upload queue document will be put in.</param>
        /// <param name="task">A named task submitting this context for dispatch.</param>
        protected DocUploadTaskContext(IWin32Window owner, QueueName queue, CommonTasks task)
            : base(owner, task)
        {
            _queue = queue;
        }

        #endregion

        #region IDocUploadTask

        #region Properties

        public abstract IDocument DocUpload { get; set; }

        /// <summary>
        /// The four access flags are the inverse of AllowInbox: all false when the inbox is
        /// allowed, all true when it is not. Reading InboxDataDetails here creates it if it is
        /// missing, so it is never null at this point.
        /// </summary>
        ISecurityAccess IDocUploadTask.InboxAccess
        {
            get
            {
                if (InboxDataDetails.AllowInbox != InboxState.Disabled)
                    return new AccessString(false, false, false, false);
                else
                    return new AccessString(true, true, true, true);
            }
        }

        /// <summary>
        /// Always -1. It is never computed from the inbox.
        /// </summary>
        int IDocUploadTask.InboxCount
        {
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            get { return -1; }
        }

        /// <summary>
        /// Always null for this context.
        /// </summary>
        string IDocUploadTask.InboxFolderId
        {
            get { return null; }
        }

        #endregion

        #endregion

        public QueueName Queue
        {
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            get { return _queue; }
        }

        /// <summary>
        /// This is derived from the stored queue on every read and is not cached.
        /// </summary>
        public QueueName SilentQueue
        {
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            get { return _queue.MakeSilent(); }
        }

        private InboxDetails _inboxDataDetails = null;

        /// <summary>
        /// This is created lazily on first read. Setting it to null makes the next read return a
        /// fresh default instance, so the getter never returns null.
        /// </summary>
        public InboxDetails InboxDataDetails
        {
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            get
            {
                if (null == _inboxDataDetails)
                    _inboxDataDetails = new InboxDetails();
                return _inboxDataDetails;
            }
            set { _inboxDataDetails = value; }
        }

        #region Implementation
        public abstract string OperationType { get; }
        public abstract string OperationName { get; }
        public abstract string AutoTitle { get; }
        #endregion
    }

    /// <summary>
    /// Concrete upload or move context. OperationType and AutoTitle read the IDynamicData values at
    /// each access, so opType and scanTitle must be non-null; the constructors do not check them.
    /// </summary>
    public class DocUploadContextImpl : DocUploadTaskContext
    {
        #region Construction

        /// <summary>
        /// Primary constructor
        /// </summary>
        /// <param name="owner"></param>
        public DocUploadContextImpl(IWin32Window owner, QueueName queue, IDocument doc, string opName, IDynamicData opType, IDynamicData scanTitle)
            : base(owner, queue)
        {
            Document = doc;
            _name = opName;
            _type = opType;
            _scanTitle = scanTitle;
        }

        /// <summary>
        /// Constructor with a named task
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="queue">The name of the upload queue document will be put in.</param>
        /// <param name="task">A named task submitting this context for dispatch.</param>
        public DocUploadContextImpl(IWin32Window owner, QueueName queue, IDocument doc, string opName, IDynamicData opType, IDynamicData scanTitle, CommonTasks task)
            : base(owner, queue, task)
        {
            Document = doc;
            _name = opName;
            _type = opType;
            _scanTitle = scanTitle;
        }

        #endregion

        #region IDocUploadTask

        #region Properties

        public override IDocument DocUpload
        {
            get { return Document; }
            set { Document = value; }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Our task is completed, however this is called one of two ways
        /// either we just created a document via the ScanFile task or the FileOpen task.  
        /// </summary>
        public override void Completed(object sender, TaskCompletedEventArgs args)
        {
            // if failure, we are disposing of the document.
            if (!args.Success)
            {
                // Document must not be used after this, because no upload or move follows.
                Document.Dispose();
                return;
            }

            try
            {
                // two possible upload or move context, just figure it out.
                if (Document.IsUpload)
                    ServiceManager.Instance.Get<IQueueManager>().Upload(new NullStatus(), Queue, (DocUpload)Document);
                else
                {
                    // The move path converts the document to a MoveDocument before it is queued.
                    MoveDocument mv = MoveDocument.FromDocUpload(Document);
                    ServiceManager.Instance.Get<IQueueManager>().Move(new NullStatus(), Queue, mv);
                }
            }
            catch (OperationCanceledException)
            {
                // might happen, just swallow it.
            }
            catch (System.Threading.ThreadAbortException)
            {
                // might happen, just swallow it.
            }
            catch (Exception exp)
            {
                // The generic message is shown unless the error is an BelnoRenException, whose own
                // message is shown instead.
                string msg = Resources.DocumentUploadFailed;
                if (exp is BelnoRenException)
                    msg = (exp as BelnoRenException).Message;
                ExceptionHandling.Instance.OnError(msg, exp);
            }
        }

        #endregion

        #endregion

        #region Support and data file context and such.
        private readonly string _name;
        private readonly IDynamicData _scanTitle;
        private readonly IDynamicData _type;
        private IDocument Document;
        #endregion

        #region Implementation
        public override string OperationType
        {
            get { return _type.Text; }
        }
        public override string OperationName
        {
            get { return _name; }
        }
        public override string AutoTitle
        {
            get { return _scanTitle.Text; }
        }
        #endregion
    }
}
