/*
 * Event args for a client import request, published on a fixed broker topic. Publish clears
 * Success before publishing, so it stays false unless a handler sets it.
 */
using System;

using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Import.Interfaces.Events {


	public class ClientImportEventArgs: EventArgs {
		public const string EventTopic = "event://PelvaVio/ClientImportEventArgs";

		public bool Success { get; set; }

		static public ClientImportEventArgs Publish(object sender, ClientImportEventArgs args) {
			args.Success = false;
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<ClientImportEventArgs>>(EventTopic, sender, args, false, false);
			return args;
		}
	}
}
