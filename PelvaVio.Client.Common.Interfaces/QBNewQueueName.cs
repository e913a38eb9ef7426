/*
 * A queue name for new objects of one type, tied to a user context. Name returns the object type.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces
{
	public class QBNewQueueName : QueueName
	{
		private string _objectType;
		private IUserContext _context;

		public QBNewQueueName(IUserContext context, string objectType)
		{
			_context = context;
			_objectType = objectType;
		}

		public override string Name
		{
			get { return _objectType; }
		}

		public override IUserContext Context
		{
			get { return _context; }
		}

		public override bool Equals(object obj)
		{
			// Any QueueName subclass can compare equal if its Name and Context match.
			QueueName other = obj as QueueName;
			if (other == null)
			{
				return false;
			}
			// Two null names count as equal; otherwise the names are compared with string Equals.
			if (other.Name == null ? Name == null : other.Name.Equals(Name))
			{
				// A null context on the other side matches only when this context is also null.
				if (other.Context != null)
				{
					return other.Context.Equals(Context);
				}
				return Context == null;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Combines the same two values Equals compares, so names that compare equal hash
			// alike.
			return _objectType.GetHashCode() ^ _context.GetHashCode();
		}
	}
}
