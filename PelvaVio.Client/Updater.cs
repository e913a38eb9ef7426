/*
 * Checks for, downloads and launches client updates, and turns outside signals into exit requests.
 * When ClientConstants.AllowUpdates allows it, a check puts a CheckForUpdatesCommand on a private
 * queue. That command asks Update.Get what is needed, checks or re-downloads the local package,
 * and reports an UpdateDetails through the status object. ExecuteUpdate later unpacks the latest
 * package, starts the separate updater program and publishes an exit request so the client closes.
 * WaitForExit runs a thread that waits on a named semaphore and publishes an exit request each
 * time it is released.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using BelnoRen.Client;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.Win32;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Log;
using Csla;

namespace PelvaVio
{
	[ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Default, typeof(IUpdater))]
	internal class Updater : IUpdater, IDisposable
	{
		private static ILog Logger = LogManager.GetLogger();

		private class UpdaterQueue : PCQueueBase
		{
			public UpdaterQueue() : base(1, 1) { }
		}

		private UpdaterQueue _queue = null;
		/// <summary>
		/// Subscribes to the event broker first, then builds the queue and update directory. Any
		/// exception from either step is only logged, so the instance is still created.
		/// </summary>
		internal Updater()
		{
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

			string dir = null;
			try
			{
				_queue = new UpdaterQueue();

				dir = ClientConstants.UpdateDirectory;
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
			}
			catch (Exception e)
			{
				Logger.WarnFormat("Could not create update directory {0}: {1}", dir, e);
			}
		}

		#region Public Interface
		public void CheckForUpdate()
		{
			if (!ClientConstants.AllowUpdates()) return;
			CheckForUpdate(new NullStatus());
		}

		void CheckForUpdates(IStatusComplete status)
		{
			// When updates are disallowed, the caller still gets a completion (Rejected) rather
			// than being left waiting.
			if (!ClientConstants.AllowUpdates())
			{
				status.ReportComplete(new CompleteDetail(CompleteStatus.Rejected));
				return;
			}

			// The command runs later on the queue's worker, not on the calling thread.
			_queue.Enqueue(status, new CheckForUpdatesCommand());
		}

		public ExecuteTaskDelegate CreateCheckForUpdateTask()
		{
			return new ExecuteTaskDelegate(CheckForUpdates);
		}

		public void CheckForUpdate(IStatusComplete status)
		{
			// Goes through the same delegate a task runner would get, so direct calls and task
			// calls share one path.
			CreateCheckForUpdateTask()(status);
		}
		#endregion

		private void Copy(string file, string dir)
		{
			File.Copy(Path.Combine(ClientConstants.BaseDirectory, file), Path.Combine(dir, file), true);
		}

		#region Command

		class CheckForUpdatesCommand : ICommandWithStatus
		{
			public CheckForUpdatesCommand()
			{
			}

			/// <summary>
			/// The temp file is disposed only when creating or starting the download throws; on
			/// success it is handed to the transfer task.
			/// </summary>
			void StartDownload(UpdatePackage package, IStatusComplete status, Update update)
			{
				IManagedTempFile file = null;
				try
				{
					file = ServiceManager.Instance.Get<IManagedTempFileService>().Create(package.PackagePath);
					ServiceManager.Instance.Get<ITransferManager>().CreateDownloadUpdateTask(update, file)(status);
				}
				catch
				{
					if (file != null) file.Dispose();
					throw;
				}
			}

			public void Execute(IStatusAndControl status)
			{
				try
				{
					status.Status.ReportProgress(new ProgressDetail(0, 3, 0));
					status.Status.ReportStatus(new StatusDetail(ResourceStrings.QueryingUpdateInformation));
					Update update = Update.Get();

					// Holding Ctrl while the check runs forces the package path even when the
					// server says no update is required.
					bool useLocal = ((Control.ModifierKeys & Keys.Control) == Keys.Control);
					if (!update.UpdateRequired && !useLocal)
					{
						status.Status.ReportProgress(new ProgressDetail(0, 3, 3));
						status.Status.ReportStatus(new StatusDetail(ResourceStrings.VerifiedNoUpdateRequired));
						status.Status.ReportData(new UpdateDetails());
						return;
					}

					// Package handling runs only on Vista or for an administrator; otherwise an
					// empty UpdateDetails is reported.
					if (VistaTools.IsVista() || VistaTools.IsAdministrator())
					{
						UpdatePackage package = update.Package;
						bool mustDownload = !package.Exists;
						if (!mustDownload)
						{
							status.Status.ReportProgress(new ProgressDetail(0, 3, 1));
							status.Status.ReportStatus(new StatusDetail(ResourceStrings.CheckingLocalUpdate));
							// A local package that fails validation is deleted and replaced by a
							// fresh download.
							if (package.Valid)
							{
								status.Status.ReportProgress(new ProgressDetail(0, 3, 3));
								status.Status.ReportStatus(new StatusDetail(ResourceStrings.PackageVerified));
							}
							else
							{
								package.DeletePackage();
								CouldNotDeleteCorruptedUpdateFileException.Assert(package.DeletePackage(), package.PackagePath);
								status.Status.ReportProgress(new ProgressDetail(0, 3, 3));
								status.Status.ReportStatus(new StatusDetail(ResourceStrings.LocalPackageDeleted));
								mustDownload = true;
							}
						}
						if (mustDownload)
						{
							status.Status.ReportStatus(new StatusDetail(ResourceStrings.StartingDownload));

							// The download reports through a spawned status, and Wait blocks this
							// command until it finishes. Details.Assert then checks the outcome
							// before any package data is reported.
							StatusControlSpawned download = new StatusControlSpawned(status);
							StartDownload(package, download, update);
							download.Wait();
							download.Details.Assert();
						}

						status.Status.ReportData(new UpdateDetails(package, update));
					}
					else
					{
						status.Status.ReportData(new UpdateDetails());
					}
				}
				catch (System.Exception exc)
				{
					Logger.Error("Received error in CheckForUpdates Command", exc);
					// Rethrown after logging so the queue's status sees the failure.
					throw;
				}
			}

			#region IDisposable Members

			public void Dispose()
			{
			}

			#endregion
		}
		#endregion

		public void ExecuteUpdate(IStatusComplete status)
		{
			try
			{
				UpdatePackage package = null;
				// Both asserts must pass before unpacking: a latest package must exist and be
				// valid.
				UpdatePackageDownloadFailedException.Assert(UpdatePackage.TryGetLatestPackage(out package));
				UpdatePackagesIsCorruptedException.Assert(package.Valid);

				package.Unpack();

				string fullpath = ClientConstants.BaseDirectory;
				// For example, a base of C:\App and UnpackTo of C:\App\Upd give "launch" "C:\App"
				// "C:\App\Upd".
				string args = string.Format(@"""launch"" ""{0}"" ""{1}""", fullpath, package.UnpackTo);
				string exe = Path.Combine(fullpath, "PelvaVio.Client.Updater.exe");

				Logger.DebugFormat("Starting process {0} {1}", exe, args);

				OptionsConfig options = OptionsConfig.Fetch();
				// Saved before the process starts, so the setting is stored even if the client
				// exits right after.
				options.RemindMeInDays = -1;
				options.Save();

				ProcessStartInfo info = new ProcessStartInfo(exe, args);
				info.CreateNoWindow = true;
				info.ErrorDialog = false;
				info.UseShellExecute = true;
				VistaTools.SetStartParameter(info);
				info.WorkingDirectory = fullpath;

				Process.Start(info);

				// The client asks itself to exit so the external updater can replace its files.
				ExitRequestEventArgs.Publish(this);
			}
			catch (System.OperationCanceledException)
			{ }
			catch (Win32Exception coe)
			{
				// A Win32 error with native code 1223 is dropped silently; every other Win32
				// failure goes to the shared error handler.
				if (coe.NativeErrorCode != 1223)
					ExceptionHandling.Instance.OnError(coe);
			}
			catch (Exception e)
			{
				ExceptionHandling.Instance.OnError(e);
			}
		}

		[EventSubscription("event://PelvaVio/CheckForUpdates")]
		public void ApplyUpdate(object sender, CheckForUpdatesEventArgs args)
		{
			if (!ClientConstants.AllowUpdates()) return;
			ServiceManager.Instance.Get<IUITaskFactory>().SpawnTask(new IUITaskContext(PelvaVio.Client.Common.Interfaces.Tasks.CommonTasks.CheckForUpdates));
		}

		[EventSubscription("event://PelvaVio/RequestAutomaticUpdates")]
		public void CheckForAutomaticUpdate(object sender, RequestAutomaticUpdateEventArgs args)
		{
			if (!ClientConstants.AllowUpdates()) return;

			UpdatePackage package = null;
			if (UpdatePackage.TryGetLatestPackage(out package))
			{
				OptionsConfig options = OptionsConfig.Fetch();
				// Raises a check only when a local package needs applying and the user's reminder
				// is due.
				if (package.UpdateRequired && options.RemindNow)
				{
					ApplyUpdate(this, new CheckForUpdatesEventArgs());
				}
			}
		}


		#region IDisposable Members

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);

			if (_queue != null)
			{
				_queue.Dispose();
				_queue = null;
			}
		}

		#endregion
	}

	[Singleton(ServiceLocation.Client, ServiceConfiguration.Default, Priority = ServiceLoadPriority.Highest)]
	public class WaitForExit : IDisposable
	{
		Thread _thread = null;
		/// <summary>
		/// A named system semaphore that starts at zero and allows up to four pending releases.
		/// Another process releasing it wakes this thread.
		/// </summary>
		Semaphore _exit = new Semaphore(0, 4, CurrentUser.WaitForExitSemaphore);
		bool _shutdown = false;

		[EventSubscription("event://PelvaVio/ShutdownRequest")]
		void OnShutdown(object sender, ShutdownRequestEventArgs args)
		{
			// The flag is set before Release, so the woken loop sees it and ends without
			// publishing an exit request.
			_shutdown = true;
			_exit.Release();
		}

		WaitForExit()
		{
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

			_thread = new Thread(Execute);
			_thread.Name = "BelnoRen-Exit Wait";
			_thread.Start();
		}

		void Execute()
		{
			try
			{
				while (!_shutdown)
				{
					// Blocks until a release; each release yields at most one exit request.
					_exit.WaitOne();
					if (!_shutdown)
						ExitRequestEventArgs.Publish(this);

					// Sleeps 100 ms between requests so repeated releases are spaced out.
					Thread.Sleep(100);
				}
			}
			catch
			{
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (_thread != null)
			{
				// Abort ends a thread still blocked in WaitOne, and Join waits until it has
				// stopped.
				_thread.Abort();
				_thread.Join();
			}
			_thread = null;
		}

		#endregion
	}
}
