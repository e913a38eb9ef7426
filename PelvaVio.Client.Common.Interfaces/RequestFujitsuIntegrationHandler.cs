using System;
using System.IO;
using System.Diagnostics;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Interfaces
{
	/// <summary>
	/// Answers the menu's "Fujitsu ScanSnap" item: starts ProfileMaker.exe beside the program,
	/// which sets the ScanSnap Manager profiles that hand scans to the client.
	/// </summary>
	[ServiceImplementation(ServiceLocation.ProcessLocal, ServiceConfiguration.DoNotReplaceExisting, typeof(RequestFujitsuIntegrationHandler))]
	internal class RequestFujitsuIntegrationHandler : IDisposable
	{
		public RequestFujitsuIntegrationHandler()
		{
			ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
		}

		public void Dispose()
		{
			ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
		}

		[EventSubscription(RequestFujitsuIntegrationEventArgs.EventTopic)]
		public void OnFujitsuIntegration(object sender, RequestFujitsuIntegrationEventArgs args)
		{
			Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileMaker.exe"));
		}
	}
}
