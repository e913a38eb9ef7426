using System;
using System.Linq;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Events;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted
{
	/// <summary>
	/// Opens the Getting Started wizard (task ShowGettingStartedContext) for the user's first
	/// account when the menu's Getting Started item or a GettingStartedEventArgs asks for it.
	/// </summary>
	[Singleton(ServiceLocation.Local, ServiceConfiguration.ClientDependent, Priority = ServiceLoadPriority.UI)]
	internal class GettingStartedManager : IDisposable
	{
		private GettingStartedManager()
		{
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
		}

		[EventSubscription(GettingStartedEventArgs.EventTopic)]
		public void OnGettingStarted(object sender, GettingStartedEventArgs args)
		{
			ShowWizard();
		}

		[EventSubscription(GettingStartedEventArgs.EventTopicDeferred)]
		public void OnGettingStartedDeferred(object sender, GettingStartedEventArgs args)
		{
			ShowWizard();
		}

		private static void ShowWizard()
		{
			var account = new AccountList().FirstOrDefault();
			new ShowGettingStartedContext(account != null ? account.Id : null).Spawn();
		}

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
		}
	}
}
