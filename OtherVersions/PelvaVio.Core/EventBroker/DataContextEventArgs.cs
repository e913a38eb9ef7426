/*
 * Event argument bases that pair a data payload with a user context; the context is checked
 * non-null on construction and exposed both typed and through IHaveUserContext.
 */
using System;

namespace PelvaVio.Core.EventBroker
{
	[Serializable]
	public abstract class DataContextEventArgs<TContext, TData> : DataEventArgs<TData>, IHaveUserContext where TContext : IUserContext
	{
		private TContext _context;

		public DataContextEventArgs(TContext context, TData arg)
			: base(arg)
		{
			ParameterChecker.NotNull(context, Resources.ContextCanNotBeNull);
			_context = context;
		}

		public TContext Context
		{
			get { return _context; }
		}

		IUserContext IHaveUserContext.Context
		{
			get { return _context; }
		}
	}

	[Serializable]
	public abstract class DataContextEventArgs<T> : DataContextEventArgs<IUserContext, T>
		where T : IHaveUserContext
	{
		/// <summary>
		/// The payload supplies its own context.
		/// </summary>
		public DataContextEventArgs(T arg) : base(arg.Context, arg) { }
	}
}
