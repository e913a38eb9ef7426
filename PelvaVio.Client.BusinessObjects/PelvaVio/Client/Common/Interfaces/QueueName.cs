/*
 * Names a queue together with its user context; the queue's identity is decided by its name alone.
 * ImmediateQueue has a fixed name and defaults to the null context. Its MakeSilent returns a
 * SilentQueue that wraps it, appends Silent to the name and reports IsSilent. The base MakeSilent
 * returns the queue itself, so other subclasses stay non-silent unless they override it.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces
{
    public abstract class QueueName : IHaveUserContext
    {
        public abstract string Name { get; }
        public abstract IUserContext Context { get; }

        public virtual bool IsSilent
        {
            get { return false; }
        }

        public virtual QueueName MakeSilent()
        {
            return this;
        }

        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            QueueName other = obj as QueueName;
            if (other == null)
            {
                return false;
            }
            // Equal names mean equal queues, whatever their type or context.
            return other.Name.Equals(Name);
        }
    }

    public class ImmediateQueue : QueueName
    {
        private readonly IUserContext _ctx;

        public ImmediateQueue() : this(NullContext.Instance)
        {
        }

        public ImmediateQueue(IUserContext ctx)
        {
            _ctx = ctx;
        }

        public override string Name
        {
            get { return "Immediate"; }
        }

        public override IUserContext Context
        {
            get { return _ctx; }
        }

        public override QueueName MakeSilent()
        {
            // The wrapper passes through the original's context, so the silent queue belongs to
            // the same user.
            return new SilentQueue(this);
        }
    }

    internal class SilentQueue : QueueName
    {
        private static readonly string SILENT = "Silent";
        private readonly QueueName _original;

        public SilentQueue(QueueName original)
        {
            _original = original;
        }

        public override bool IsSilent
        {
            get { return true; }
        }

        public override QueueName MakeSilent()
        {
            // Already silent, so no second wrapper is added.
            return this;
        }

        public override string Name
        {
            get { return _original.Name + SILENT; }
        }

        public override IUserContext Context
        {
            get { return _original.Context; }
        }

        public override int GetHashCode()
        {
            // Uses the original's hash, which is consistent because equal silent queues have equal
            // originals; a silent queue and its original still compare unequal because their names
            // differ.
            return _original.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            SilentQueue other = obj as SilentQueue;
            if (other == null)
            {
                return false;
            }
            // Only another SilentQueue can be equal, and only when the queues they wrap are equal.
            return _original.Equals(other._original);
        }
    }
}
