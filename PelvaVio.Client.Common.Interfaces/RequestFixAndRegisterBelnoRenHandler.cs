/*
 * Handles the fix-and-register broker event by launching a helper executable found beside this
 * assembly. It registers with the broker on construction and unregisters on Dispose.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Interfaces
{
	[ServiceImplementation(ServiceLocation.ProcessLocal, ServiceConfiguration.DoNotReplaceExisting, typeof(RequestFixAndRegisterBelnoRenHandler))]
	internal class RequestFixAndRegisterBelnoRenHandler : IDisposable
	{
		public RequestFixAndRegisterBelnoRenHandler()
		{
			ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
		}

		public void Dispose()
		{
			ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
		}
		
		/// <summary>
		/// Called by the broker for the topic named in this attribute; sender and args are not
		/// used.
		/// </summary>
		[EventSubscription("event://PelvaVio/FixAndRegisterBelnoRen")]
		public void MainForm_OnFujitsuIntegration(object sender, RequestFixAndRegisterBelnoRenEventArgs args)
		{
			Assembly assembly = typeof(RequestFixAndRegisterBelnoRenHandler).Assembly;
			string path = null;
			// Uses the folder of this assembly, so the helper must sit beside it.
			path = Path.GetDirectoryName(assembly.Location);
			path = Path.GetFullPath(path);
			// Makes sure the folder ends with a separator before the file name is joined to it.
			if (!path.EndsWith(@"\"))
			{
				path += '\\';
			}
			string file = Path.Combine(path, @"PelvaVio.Client.VistaQBFix.exe");
			// The Process instance serves only as a holder for StartInfo; the static Process.Start
			// starts the helper.
			Process process = new Process();
			ProcessStartInfo startInfo = process.StartInfo;
			startInfo.FileName = file;
			startInfo.Arguments = @"/fixandregister";
			// Returns at once; the started process is not kept, and its exit is not awaited.
			Process.Start(startInfo);
		}
	}
}
