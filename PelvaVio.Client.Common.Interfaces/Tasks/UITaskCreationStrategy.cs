using System;
using PelvaVio.Core;
using BelnoRen;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    /// <summary>
    /// This delegate is called by a UITaskFactory when they need to create the appropriate UITask for
    /// a given context. The implementation must verify the context passed was one it can handle, and if not return
    ///  null.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public delegate IUITask TaskCreationDelegate(IUITaskContext context);

    /// <summary>
    /// This class a strategy for a given UI Task. This class will be used by a UITaskFactory
    /// to match UIControllers with contexts.
    /// </summary>
    public class UITaskCreationStrategy
    {
        /// <summary>
        /// This strategy matches any IUITaskContext. Unlike the other constructor, it does not
        /// check creator for null.
        /// </summary>
        public UITaskCreationStrategy(UITaskCreationFlags flags, TaskCreationDelegate creator)
        {
            _contextType = typeof(IUITaskContext);
            _flags = flags;
            _creator = creator;
        }

        /// <summary>
        /// creator and contextType must both be non-null.
        /// </summary>
        public UITaskCreationStrategy(Type contextType, UITaskCreationFlags flags, TaskCreationDelegate creator)
        {
            ParameterChecker.NotNull(creator);
            ParameterChecker.NotNull(contextType);

            _contextType = contextType;
            _flags = flags;
            _creator = creator;
        }

        private readonly TaskCreationDelegate _creator;
        private readonly UITaskCreationFlags _flags;
        /// <summary>
        /// The factory uses this type to decide whether the creator should be offered a context.
        /// </summary>
        private readonly Type _contextType;

        public Type ContextType
        {
            get { return _contextType; }
        }

        public UITaskCreationFlags Flags
        {
            get { return _flags; }
        }

        public TaskCreationDelegate Creator
        {
            get { return _creator; }
        }

    }
}
