/*
 * Carries a drive, user name and password on the ConnectWebDrive topic. Publish gets the event
 * broker from the service manager and sends the args with the given sender. Subscribers read the
 * values back through GetDetails.
 */
using System;
using PelvaVio.Core.EventBroker;
using ServiceManager = PelvaVio.ServiceManager;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class ConnectWebDriveEventArgs : EventArgs
	{
		public delegate void EventDelegate(object sender, ConnectWebDriveEventArgs args);

		public const string EventTopic = "event://PelvaVio/ConnectWebDrive";

		private string _drive;
		private string _user;
		private string _password;

		public ConnectWebDriveEventArgs(string drive, string user, string password)
		{
			_drive = drive;
			_user = user;
			_password = password;
		}

		/// <summary>
		/// Returns the values exactly as given to the constructor. A derived type may pass null for
		/// the drive.
		/// </summary>
		public void GetDetails(out string drive, out string user, out string password)
		{
			drive = _drive;
			user = _user;
			password = _password;
		}

		public static void Publish(object sender, ConnectWebDriveEventArgs args)
		{
			ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, args);
		}
	}
}
