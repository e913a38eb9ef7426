/*
 * Shows either a notice that the running version is current or the newer package's version and
 * date, and turns the user's choice into a task delegate. SetPackage must run first, because it
 * stores the details and sets which inner panel is visible. CreateTask then reads that visibility,
 * the Administrator check and the radio buttons to return a no-op task, a reminder task or the
 * updater's ExecuteUpdate. Restricted users see only the version, the date and a notice, and get a
 * no-op task.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Utils;
using BelnoRen;

namespace PelvaVio
{
	public partial class AvailableUpdatesPanel : UserControl
	{
		UpdateDetails _details;

		public AvailableUpdatesPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The checks run in this order. For example, with an update shown, an administrator, and
		/// "Remind me in" checked at 7, the result is a RemindMeInDays(7) task.
		/// </summary>
		public ExecuteTaskDelegate CreateTask()
		{
			if (noUpdatesPanel.Visible)
			{
				return (new NullExecuteTaskDelegate()).Execute;
			}

			if (!Administrator)
			{
				return (new NullExecuteTaskDelegate()).Execute;
			}

			if(remindMeNowButton.Checked)
			{
				return (new RemindMeInDays((int)remindInDays.Value)).Execute;
			}

			return (new UpdateTaskExecutor(ServiceManager.Instance.Get<IUpdater>().ExecuteUpdate)).Execute;
		}

		public void SetPackage(UpdateDetails details)
		{
			_details = details;
			if (!details.UpdateRequired)
			{
				SetNoUpdateAvailable();
				return;
			}

			SetUpdateAvailable();
		}

		#region Private Methods
		/// <summary>
		/// True when either VistaTools check reports true; it decides both the layout and the task
		/// CreateTask returns.
		/// </summary>
		bool Administrator
		{
			get
			{
				return VistaTools.IsVista() || VistaTools.IsAdministrator();
			}
		}

		void SetUpdateAvailable()
		{
			updatesPanel.Visible = true;
			noUpdatesPanel.Visible = false;
			closeLabel.Visible = true;

			if (!Administrator)
			{
				// Special care for restricted users.

				// Remove UI elements the user should not see.
				remindInDays.Visible = false;
				remindMeNowButton.Visible = false;
				installNowButton.Visible = false;
				daysLabel.Visible = false;
				closeLabel.Text = ResourceStrings.AdministratorToInstallUpdate;
			}
			else
			{
				installNowButton.Checked = true;
				OptionsConfig config = OptionsConfig.Fetch();
				int timeout = config.RemindMeInDays;
				// The spinner's Minimum is 1, so a stored value of 0 or below becomes 1 here
				// rather than being assigned out of range.
				if (timeout <= 0)
					timeout = 1;

				remindInDays.Value = timeout;
				// Install Now starts checked, so the spinner stays disabled until
				// remindMeNowButton_CheckedChanged enables it.
				remindInDays.Enabled = false;
			}
			updateVersionLabel.Text = _details.Package.Version;
			updateTimeLabel.Text = _details.Update.ReleaseDate.ToLongDateString();
		}

		void SetNoUpdateAvailable()
		{
			updatesPanel.Visible = false;
			noUpdatesPanel.Visible = true;
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				string releaseNotesUrl = ResourceStrings.WhatsNewLink;

				try
				{
					ServiceManager.Get<IClientBrowser>().Launch(releaseNotesUrl);
				}
				catch (BelnoRen.ServiceDoesNotExistException)
				{
					// Service not defined, use basic tools.
					Uri target = new Uri(releaseNotesUrl, UriKind.Absolute);
					// Without a browser service, only http and https links are opened and any
					// other scheme does nothing; a malformed string throws to the outer handler.
					if (target.Scheme == "http" || target.Scheme == "https")
					{
						Process.Start(target.AbsoluteUri);
					}
				}
			}
			catch (Exception exc)
			{
				ExceptionHandling.Instance.OnError(exc);
			}
		}

		private void installNowButton_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void remindMeNowButton_CheckedChanged(object sender, EventArgs e)
		{
			remindInDays.Enabled = remindMeNowButton.Checked;
		}
		#endregion

		#region DisposeOnProcessExit
		/// <summary>
		/// Disposes the given objects and its own timer once the owner process exits, detected
		/// either by the Exited event or by a poll every minute, starting one minute after
		/// construction.
		/// </summary>
		class DisposeOnProcessExit : IDisposable
		{
			System.Threading.Timer _timer;
			Process _owner;
			private readonly List<IDisposable> Objects;

			public DisposeOnProcessExit(Process owner, params IDisposable[] objs)
			{
				_owner = owner;

				_owner.Exited += new EventHandler(process_Exited);
				Objects = new List<IDisposable>(objs);
				_timer = new System.Threading.Timer(HasExited, null, new TimeSpan(0, 1, 0), new TimeSpan(0, 1, 0));
				Objects.Add(_timer);
			}

			void process_Exited(object sender, EventArgs e)
			{
				Dispose();
			}

			// This is a hack to handle the unexpected error where the process
			// Occasionally exits without notifiying this process.
			void HasExited(object state)
			{
				if(_owner.HasExited)
					Dispose();
			}

			#region IDisposable Members

			public void Dispose()
			{
				foreach (IDisposable obj in Objects)
				{
					obj.Dispose();
				}
			}
			#endregion
		}
		#endregion
	}
}
