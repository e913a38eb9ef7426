/*
 * Shows whether an update package is available and turns the user's choice into a task to run.
 * SetPackage stores the details and shows either the no-updates panel or the updates panel; on the
 * updates panel, users without the Administrator check passing see only a notice. CreateTask
 * should be called after SetPackage, because it reads which panel is visible and which radio
 * button is checked. The nested DisposeOnProcessExit class disposes a set of objects once a given
 * process has exited.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Presenters;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Utils;
using PelvaVio.Core.Win32;

namespace PelvaVio
{
    public partial class AvailableUpdatesPanel : UserControl
    {
        /// <summary>
        /// Kept for SetUpdateAvailable, which reads its Package version and Update release date.
        /// </summary>
        private UpdateDetails _details;

        public AvailableUpdatesPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a no-op when no update is shown or the Administrator check fails, a reminder
        /// after the chosen number of days when "Remind me" is checked, and otherwise the
        /// registered IUpdater's ExecuteUpdate.
        /// </summary>
        public ExecuteTaskDelegate CreateTask()
        {
            if (noUpdatesPanel.Visible)
                return new NullExecuteTaskDelegate().Execute;

            if (Administrator == false)
                return new NullExecuteTaskDelegate().Execute;

            if (remindMeNowButton.Checked == true)
                return new RemindMeInDays((int)remindInDays.Value).Execute;

            return ServiceManager.Instance.Get<IUpdater>().ExecuteUpdate;
        }

        public void SetPackage(UpdateDetails details)
        {
            _details = details;

            // Only UpdateRequired picks the panel, and the other panel is hidden each time.
            if (details.UpdateRequired == false)
            {
                SetNoUpdateAvailable();
            }
            else
            {
                SetUpdateAvailable();

            }
        }

        /// <summary>
        /// True on Vista or when the process runs as administrator.
        /// </summary>
        private bool Administrator
        {
            get { return VistaTools.IsVista() || VistaTools.IsAdministrator(); }
        }

        private void SetUpdateAvailable()
        {
            updatesPanel.Visible = true;
            noUpdatesPanel.Visible = false;
            closeLabel.Visible = true;
            
            // Without the Administrator check passing, every choice control is hidden and the
            // close label shows the administrator notice instead.
            if (Administrator == false)
            {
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
                int tickleDelay = config.RemindMeInDays;
                // The designer sets the spinner's Minimum to 1, and setting Value below Minimum
                // throws, so a configured value of 0 or less becomes 1.
                if (tickleDelay <= 0)
                    tickleDelay = 1;
                remindInDays.Value = tickleDelay;
                // Install Now starts checked, so the day count stays disabled until
                // remindMeNowButton_CheckedChanged enables it.
                remindInDays.Enabled = false;
            }
            updateVersionLabel.Text = _details.Package.Version;
            updateTimeLabel.Text = _details.Update.ReleaseDate.ToLongDateString();
            
        }

        private void SetNoUpdateAvailable()
        {
            updatesPanel.Visible = false;
            noUpdatesPanel.Visible = true;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string s = ResourceStrings.WhatsNewLink;

                try
                {
                    // first, try to use the service -- but it may not exist if we are called too early
                    ServiceManager.Get<IClientBrowser>().Launch(s);
                }
                catch (BelnoRen.ServiceDoesNotExistException)
                {
                    // open the link directly if the service does not yet exist
                    Uri uri = new Uri(s, UriKind.Absolute);

                    // The direct fallback opens only absolute http or https links; any other
                    // scheme does nothing.
                    if (uri.Scheme == "http" ||
                        uri.Scheme == "https")
                        Process.Start(uri.AbsoluteUri);
                }
            }
            catch (Exception ex)
            {
                // Also catches a malformed link, because the Uri constructor throws on it.
                ExceptionHandling.Instance.OnError(ex);
            }
        }

        private void installNowButton_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void remindMeNowButton_CheckedChanged(object sender, EventArgs e)
        {
            // Radio buttons in one panel uncheck each other, so choosing Install Now disables the
            // day count again.
            remindInDays.Enabled = remindMeNowButton.Checked;
        }

        /// <summary>
        /// Disposes the given objects, plus its own timer, when the owner process exits.
        /// </summary>
        private class DisposeOnProcessExit : IDisposable
        {
            private System.Threading.Timer _timer;
            private Process _owner;
            private readonly List<IDisposable> Objects;

            public DisposeOnProcessExit(Process owner, params IDisposable[] objs)
            {
                _owner = owner;
                _owner.Exited += process_Exited;
                Objects = new List<IDisposable>(objs);
                // Checks the process once a minute, first after one minute, because Process raises
                // Exited only when EnableRaisingEvents is true.
                _timer = new System.Threading.Timer(HasExited, null, new TimeSpan(0, 1, 0), new TimeSpan(0, 1, 0));
                Objects.Add(_timer);
            }

            private void process_Exited(object sender, EventArgs e)
            {
                Dispose();
            }

            private void HasExited(object state)
            {
                if (_owner.HasExited)
                    Dispose();
            }

            public void Dispose()
            {
                foreach (IDisposable obj in Objects)
                    obj.Dispose();
            }
        }
    }
}
