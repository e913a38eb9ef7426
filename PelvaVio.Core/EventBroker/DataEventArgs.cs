using System;

namespace PelvaVio.Core.EventBroker
{
    #region DataEventArgs<T>

    /// <summary>
    /// An <see cref="EventArgs"/> that can hold data of any type.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="Data"/> that this <see cref="DataEventArgs{T}"/>
    /// can hold.</typeparam>
    [Serializable]
    public class DataEventArgs<T> : EventArgs
    {

        /// <summary>
        /// Readonly, so the data cannot be swapped after the event is raised; a mutable T can still
        /// be changed.
        /// </summary>
        private readonly T data;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataEventArgs{T}"/> class.
        /// </summary>
        public DataEventArgs(T data)
        {
            this.data = data;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public T Data
        {
            get { return data; }
        }

    }

    #endregion

    #region DataContextEventArgs<TContext, TData>

    /// <summary>
	/// An <see cref="EventArgs"/> that contains an <see cref="IUserContext"/> and a data item.
	/// </summary>
	/// <typeparam name="TContext">The type of user context object this <see cref="DataContextEventArgs{TContext, TData}"/>
	/// can contain.</typeparam>
	/// <typeparam name="TData">The type of <see cref="DataEventArgs{T}.Data"/> that this <see cref="DataContextEventArgs{TContext, TData}"/>
	/// can contain.</typeparam>
    [Serializable]
    public abstract class DataContextEventArgs<TContext, TData> : DataEventArgs<TData>, IHaveUserContext
        where TContext : IUserContext
    {
        #region Fields

        /// <summary>
        /// Set only in the constructor and never null once built.
        /// </summary>
        private TContext _context;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContextEventArgs{TContext, TData}"/> class.
        /// </summary>
        /// <param name="context">The user context.</param>
        /// <param name="arg">The event data.</param>
        /// <exception cref="ArgumentNullException">Context is a null reference (Nothing in Visual Basic).</exception>
        public DataContextEventArgs(TContext context, TData arg) : base(arg)
        {
            // Throws when the context is null; use NullContext.Instance when no user is available.
            ParameterChecker.NotNull(context, Resources.ContextCanNotBeNull);
            _context = context;
        }

        #region Properties

        /// <summary>
		/// Gets the user context.
		/// </summary>
		/// <value>The user context.</value>

        public TContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// Gets the user context.
        /// </summary>
        /// <value>The user context.</value>
        IUserContext IHaveUserContext.Context
        {
            // Explicit implementation, so code holding only IHaveUserContext still gets the
            // context.
            get { return _context; }
        }

        #endregion
    }

    #region DataContextEventArgs<T>

    /// <summary>
	/// An <see cref="EventArgs"/> that contains an <see cref="IUserContext"/> and a data object.
	/// </summary>
	/// <typeparam name="T">The type of data object this <see cref="DataContextEventArgs{T}"/>.</typeparam>
    [Serializable]
    public abstract class DataContextEventArgs<T> : DataContextEventArgs<IUserContext, T>
        where T : IHaveUserContext
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContextEventArgs{T}"/> class.
        /// </summary>
        /// <param name="arg">The event data.</param>
        public DataContextEventArgs(T arg) : base(arg.Context, arg) { }

        #endregion
    }

    #endregion

    #endregion
}
