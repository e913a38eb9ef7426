/*
 * Holds one UI task request: an optional owner window and a task type string. Cancel, Focus, Show
 * and Spawn each look up the task factory in ServiceManager and pass the task type, or this
 * context, to it. Show and Spawn without a handler use the virtual Completed method as the
 * completion callback.
 */
namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    using System.Windows.Forms;
    using PelvaVio;
    using PelvaVio.Core.Status;

    public class IUITaskContext
    {
        private IWin32Window _owner;

        private string _taskType;

        public IUITaskContext(IWin32Window owner, string taskType)
        {
            _owner = owner;
            _taskType = taskType;
        }

        /// <summary>
        /// Converts the CommonTasks value to its string task type and leaves the owner null.
        /// </summary>
        public IUITaskContext(CommonTasks taskType) : this(null, (string)taskType) {}

        public string TaskType { get { return _taskType;} }

        public bool Cancel()
        {
            return ServiceManager.Instance.Get<IUITaskFactory>().CancelUITask(_taskType);
        }

        public void Focus()
        {
            ServiceManager.Instance.Get<IUITaskFactory>().FocusUITask(_taskType);
        }

        /// <summary>
        /// No-op by default; a subclass overrides it to react when a task started with the
        /// parameterless Show or Spawn finishes.
        /// </summary>
        public virtual void Completed(object sender, TaskCompletedEventArgs args)
        {

        }

        /// <summary>
        /// Returns the factory's RunTask result; Spawn calls SpawnTask and returns nothing.
        /// </summary>
        public bool Show()
        {
            return ServiceManager.Instance.Get<IUITaskFactory>().RunTask(this, Completed);
        }

        public bool Show(TaskCompletedEventHandler onCompleted)
        {
            return ServiceManager.Instance.Get<IUITaskFactory>().RunTask(this, onCompleted);
        }

        public void Spawn()
        {
            ServiceManager.Instance.Get<IUITaskFactory>().SpawnTask(this, Completed);
        }

        public void Spawn(TaskCompletedEventHandler onCompleted)
        {
            ServiceManager.Instance.Get<IUITaskFactory>().SpawnTask(this, onCompleted);
        }

        /// <summary>
        /// Returns null when no owner was given, or when the owner is a Control and is read from a
        /// thread other than the one that created it.
        /// </summary>
        public IWin32Window Owner
        {
            get
            {
                if (_owner == null)
                {
                    return null;
                }

                if (_owner is Control)
                {
                    var owner = _owner as Control;
                    if (owner.InvokeRequired)
                    {
                        return null;
                    }
                }

                return _owner;
            }
        }
    }
}
