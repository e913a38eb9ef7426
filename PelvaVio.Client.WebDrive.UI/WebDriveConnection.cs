/*
 * Controls a mapped network drive by handling event broker topics and running "net use" to map and
 * unmap it. The constructor registers the instance with the event broker, so its handlers can
 * receive events from creation on. Mapping reads the target address from the WebDriveUrl app
 * property, and the drive letter and auto-connect flag from OptionsConfig. Closing deletes the
 * mapping and clears those options. HideFeature stops the dialog and the opening of the drive, but
 * not connecting or closing.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.WebDrive.UI.Dialog;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.WebDrive.UI
{
    /// <summary>
    /// Web drive controller: opens the create-web-drive dialog on the BelnoRenWebDrive request, maps
    /// the drive on ConnectWebDrive (and on the reconnect sent after a password change), opens it and
    /// disconnects it. HideFeature is set by the account features tracker when no account has the
    /// mapped-drive feature; requests are then ignored.
    /// </summary>
    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Production, typeof(WebDriveConnection))]
    public class WebDriveConnection
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        public WebDriveConnection()
        {
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        public bool HideFeature { get; set; }

        [EventSubscription(RequestBelnoRenWebDriveEventArgs.EventTopic)]
        public void OnRequestWebDrive(object sender, RequestBelnoRenWebDriveEventArgs args)
        {
            if (HideFeature) return;
            using (var dlg = new CreateWebDriveDlg())
                dlg.ShowDialog();
        }

        [EventSubscription(ConnectWebDriveEventArgs.EventTopic)]
        public void OnConnectWebDrive(object sender, ConnectWebDriveEventArgs args)
        {
            string drive, user, password;
            args.GetDetails(out drive, out user, out password);
            // A reconnect is told apart only by the runtime type of the arguments. It changes
            // three things: the saved letter is used, any old mapping is deleted first, and no
            // error dialog is shown.
            bool reconnect = args is ReconnectWebDriveEventArgs;
            OptionsConfig config = OptionsConfig.Fetch();
            // A reconnect carries no drive; it only applies to a drive saved for auto-connect.
            if (reconnect)
            {
                if (!config.AutoConnectWebDrive || String.IsNullOrEmpty(config.WebDriveLetter)) return;
                // The saved letter replaces whatever drive the arguments carried.
                drive = config.WebDriveLetter;
            }
            try
            {
                PelvaVio.Client.Common.Interfaces.FeatureTracking.CreateMapWebDAV(delegate
                {
                    string url = ServiceManager.Get<IConfigurationManager>().GetAppProperty("WebDriveUrl");
                    if (String.IsNullOrEmpty(url))
                        throw new InvalidOperationException("No web drive address is configured (WebDriveUrl).");
                    // The letter may still be mapped from before, and net use refuses a device
                    // name that is already in use, so the old mapping is removed first.
                    if (reconnect) NetUse(String.Format("{0} /delete /y", DriveLetter(drive)));
                    // Persistence follows the auto-connect option. For example, with
                    // AutoConnectWebDrive true and the drive "Z:\", this runs: net use Z: "url"
                    // "password" /user:"user" /persistent:yes.
                    NetUse(String.Format("{0} \"{1}\" \"{2}\" /user:\"{3}\" /persistent:{4}", DriveLetter(drive), url, password, user, config.AutoConnectWebDrive ? "yes" : "no"));
                }, reconnect);
            }
            catch (Exception ex)
            {
                // Failures are always logged, but only a user-started connect shows a message box,
                // so a background reconnect stays silent.
                Logger.Error(ex);
                if (!reconnect)
                    MessageBox.Show(ex.Message, @"Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [EventSubscription(RequestOpenWebDriveEventArgs.EventTopic)]
        public void OnOpenWebDrive(object sender, RequestOpenWebDriveEventArgs args)
        {
            if (HideFeature) return;
            string drive = OptionsConfig.Fetch().WebDriveLetter;
            if (String.IsNullOrEmpty(drive))
            {
                // With no saved drive, the user is sent to the create dialog instead; HideFeature
                // was already checked above.
                OnRequestWebDrive(sender, new RequestBelnoRenWebDriveEventArgs());
                return;
            }
            try
            {
                // Starts the saved drive path, such as "Z:\", through Process.Start with just the
                // path.
                PelvaVio.Client.Common.Interfaces.FeatureTracking.CreateOpenWebDAV(delegate { Process.Start(drive); });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [EventSubscription(RequestCloseBelnoRenWebDriveEventArgs.EventTopic)]
        public void OnCloseWebDrive(object sender, RequestCloseBelnoRenWebDriveEventArgs args)
        {
            OptionsConfig config = OptionsConfig.Fetch();
            string drive = config.WebDriveLetter;
            if (String.IsNullOrEmpty(drive)) return;
            try
            {
                NetUse(String.Format("{0} /delete /y", DriveLetter(drive)));
            }
            catch (Exception ex)
            {
                // A failed delete is only logged; the options below are still cleared, so the
                // drive is forgotten even if it stays mapped.
                Logger.Error(ex);
            }
            config.AutoConnectWebDrive = false;
            config.WebDriveLetter = null;
            config.Save();
        }

        /// <summary>"X:\" as kept in the options becomes "X:" for net use.</summary>
        private static string DriveLetter(string drive)
        {
            // A value with no trailing backslash passes through unchanged.
            return drive.TrimEnd('\\');
        }

        /// <summary>Runs "net use" with the given arguments; a non-zero exit code throws.</summary>
        private static void NetUse(string arguments)
        {
            var info = new ProcessStartInfo("net", "use " + arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(info))
            {
                // The redirected error stream is read to the end before waiting, so a full pipe
                // cannot block the process from exiting.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The trimmed error output becomes the exception message, which the connect
                // handler may show to the user.
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(error.Trim());
            }
        }
    }
}
