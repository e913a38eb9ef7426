/*
 * Event args published synchronously on a fixed broker topic so that a subscriber can bind an
 * account. Publish clears Success first, and the result counts as successful only if a handler set
 * Success and filled in both Account and AccountName.
 */
using System;

using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Import.Interfaces.Events {
	public sealed class BindAccountEventArgs : EventArgs {
		public const string EventTopic = "event://PelvaVio/BindAccountEventArgs";

		public string Account { get; set; }

		public string AccountName { get; set; }

		public bool Success { get; set; }

		static public BindAccountEventArgs Publish(object sender, BindAccountEventArgs args) {
			args.Success = false;
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventHandler<BindAccountEventArgs>>(EventTopic, sender, args, false, false);
			args.Success = args.Success && !string.IsNullOrEmpty(args.Account) && !string.IsNullOrEmpty(args.AccountName);
			return args;
		}
	}
}
