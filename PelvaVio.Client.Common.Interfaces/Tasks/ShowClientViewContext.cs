/*
 * Context for the ClientView task bound to a queue. Its user context comes from the queue, and
 * Equals compares that context with another.
 */
using System;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class ShowClientViewContext : IUITaskContext, IHaveUserContext
	{
		private readonly QueueName _queue;

		public ShowClientViewContext(IWin32Window owner, QueueName queue) : base(owner, "ClientView")
		{
			_queue = queue;
		}

		public IUserContext Context
		{
			get { return _queue.Context; }
		}

		public bool Equals(IUserContext other)
		{
			return Context.Equals(other);
		}
	}
}
