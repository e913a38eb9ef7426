/*
 * Holds one subscriber method and a weak reference to its owner, and invokes the method
 * reflectively with the sender and event arguments while the owner is still alive.
 */
using System;
using System.Reflection;

namespace PelvaVio.Core.EventBroker
{
	/// <summary>
	/// This class represents a single subscription to an event
	/// </summary>
	internal class Subscription
	{
		private WeakReference subscriber;
		private MethodInfo methodInfo;

		public Subscription(object subscriber, MethodInfo methodInfo)
		{
			this.subscriber = new WeakReference(subscriber);
			this.methodInfo = methodInfo;
		}
		public void Fire<T>(object sender, EventArgs args)
		{
			object s = Subscriber;
			// A collected subscriber is skipped silently; EventTopic.Clean drops the entry on a
			// later add.
			if (s != null)
				methodInfo.Invoke(s, new object[] { sender, (T)(object)args });
		}

        public void Fire(EventInfo info, object sender, EventArgs args)
        {
            object s = Subscriber;
            if (s != null)
            {
                methodInfo.Invoke(s, new object[] { sender, args });
            }
        }

		public object Subscriber
		{
			get { return subscriber.Target; }
		}
	}
}
