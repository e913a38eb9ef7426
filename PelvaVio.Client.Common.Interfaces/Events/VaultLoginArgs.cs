/*
 * Declares the handler signature for vault login events.
 */
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public delegate void VaultLoginHandler(object sender, VaultLoginEventArgs e);
}
