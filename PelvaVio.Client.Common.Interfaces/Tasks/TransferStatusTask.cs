using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.EventBroker;
using System.Windows.Forms;
using BelnoRen;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    /// <summary>
    /// This is an event that is only valid/meaningful while a UI Task using this context
    /// is active. This event updates the active controller for that task with the appropriate
    /// context used to initialize that instance of the task.
    /// </summary>
    public class TransferStatusTask : IUITaskContext
    {

        #region Type Filtering Support

        /// <summary>
        /// This is the topic of the event described above.
        /// </summary>
        public const string EventTopic = "event://TransferStatusTask/UpdateContext";

        Type[] _types;
        /// <summary>
        /// FilterTypes stays null when no types are given.
        /// </summary>
        public TransferStatusTask(IWin32Window owner)
            : base(owner, CommonTasks.TransferStatus)
        {
        }

        /// <summary>
        /// The params array is stored as given. Calling with no types yields an empty array, not
        /// null.
        /// </summary>
        public TransferStatusTask(IWin32Window owner, params Type[] fitlerOnTypes)
            : this(owner)
        {
            _types = fitlerOnTypes;
        }

        public Type[] FilterTypes
        {
            get { return _types; }
        }

        #endregion
    }
}
