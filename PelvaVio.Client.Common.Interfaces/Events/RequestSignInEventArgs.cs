/*
 * Sign-in request published with a null sender, carrying whether sign-up may be offered. The
 * constructor is private, so instances come only from the Publish methods, and the overloads that
 * take no argument always allow sign-up.
 */
using System;
using PelvaVio.Core.EventBroker;

using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class RequestSignInEventArgs : EventArgs
	{
		public const string EventTopic = "event://PelvaVio/RequestSignIn";
		public readonly bool AllowSignUp = true;

		private RequestSignInEventArgs(bool allowSignUp)
		{
			AllowSignUp = allowSignUp;
		}

		public static void Publish(bool allowSignUp)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<RequestSignInEventArgs>>(EventTopic, null, new RequestSignInEventArgs(allowSignUp));
		}

		public static void Publish()
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<RequestSignInEventArgs>>(EventTopic, null, new RequestSignInEventArgs(true));
		}

		public static void PublishSync()
		{
			// Same as Publish() but passes one extra false flag to the broker.
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<RequestSignInEventArgs>>(EventTopic, null, new RequestSignInEventArgs(true), false);
		}
	}
}
