/*
 * Base for event arguments tied to an IUserContext, which is fixed at construction and exposed
 * read-only through Context; a null context is stored as given.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public abstract class ContextBoundEventArgs : EventArgs, IHaveUserContext
	{
		private readonly IUserContext _context;

		protected ContextBoundEventArgs(IUserContext context)
		{
			_context = context;
		}

		public IUserContext Context { get { return _context; } }
	}
}
