/*
 * Runs the program's service host in-process, with a test handler in place of the main window, and
 * checks what the loaded services hand out and that they unload afterwards. Two program features
 * are driven through the same host: the exit semaphore and the ScanSnap menu item. Each Run builds
 * a new ApplicationExecution and returns the handler's value as the exit code. The constructor
 * first points the web service address at a free local port and turns network detection off. Every
 * handler publishes an exit request before it returns. The resource string test uses reflection on
 * the program assembly instead of the host.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Menus;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Utils;
using Microsoft.Win32;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The start of the main program (016 PelvaVio.Client.exe): its services come from its own
    /// profile Load.Profile.Client.Production through ApplicationExecution with the location and
    /// configuration that Program passes; the WaitForExit service turns a release of the per-user
    /// semaphore (what a second start does) into an exit request.
    /// </summary>
    [Collection("Services")]
    public class ProgramTests
    {
        /// <summary>
        /// The assembly that defines IUpdater, where the resource string test looks up its string
        /// types.
        /// </summary>
        private static readonly Assembly Program = typeof(PelvaVio.IUpdater).Assembly;

        public ProgramTests()
        {
            // No server: nothing may call out while the services load.
            ConfigManager.Instance.SetTransientAppProperty("WebServicesUrl", "http://127.0.0.1:" + StandIn.Vault.VaultServer.FreePort() + "/WebService.asmx");
            // Turned off so that loading the services does not look for a network; the free port
            // above gives the web service address nothing to answer on.
            ConfigManager.Instance.SetTransientAppProperty("DetectNetwork", "false");
        }

        private static int Run(ApplicationExecution.MainHandler handler)
        {
            // Execute loads the services, calls the handler and returns its value. A handler
            // returning 7 yields 7, as the first test checks. The empty array is a start with no
            // command-line arguments.
            var host = new ApplicationExecution(handler, ServiceLocation.Client, ServiceConfiguration.Production,
                ApplicationExecution.Options.UpgradeSettingsAndRestart);
            return host.Execute(new string[0]);
        }

        /// <summary>
        /// Called at the end of each handler; without it the keep-alive thread would outlive the
        /// run.
        /// </summary>
        private static void EndBackgroundServices(object sender)
        {
            // The keep-alive thread ends on the exit request only.
            ServiceManager.Get<IEventBroker>().Publish<ExitRequestEventArgs.EventDelegate>(ExitRequestEventArgs.EventTopic, sender, new ExitRequestEventArgs(), false);
        }

        [Fact]
        public void ProgramProfileLoadsTheServicesTheStartNeedsAndUnloadsThem()
        {
            Type[] handedOut = null;
            int exit = Run(args =>
            {
                // Only the runtime types are kept, because the services are unloaded once Execute
                // returns.
                handedOut = new[]
                {
                    ServiceManager.Get<IPluginManager>().GetType(),
                    ServiceManager.Get<IUITaskFactory>().GetType(),
                    ServiceManager.Get<IConnectionManager>().GetType(),
                    ServiceManager.Get<IClientNotificationPoll>().GetType(),
                    ServiceManager.Get<IClientBrowser>().GetType(),
                    ServiceManager.Get<PelvaVio.IUpdater>().GetType(),
                };
                EndBackgroundServices(this);
                return 7;
            });

            Assert.Equal(7, exit);
            // Index 5 is the IUpdater entry, the only one whose implementing type is checked by
            // name.
            Assert.Equal("PelvaVio.Updater", handedOut[5].FullName);
            Assert.All(handedOut, t => Assert.NotNull(t));
            // A count of zero shows that the host unloaded every service it loaded from the
            // profile.
            Assert.Equal(0, ServiceManager.Instance.Count);
        }

        [Fact]
        public void ReleasingTheWaitForExitSemaphorePublishesAnExitRequest()
        {
            var heard = new ExitListener();
            int exit = Run(args =>
            {
                ServiceManager.Get<IEventBroker>().RegisterSubscriber(heard);
                try
                {
                    // The semaphore is opened inside the handler, while the host is running. One
                    // Release is what a second start of the program does.
                    using (var waitForExit = Semaphore.OpenExisting(CurrentUser.WaitForExitSemaphore))
                        waitForExit.Release();
                    // Returns 0 if the exit request is heard within ten seconds and 1 otherwise;
                    // the finally unsubscribes and ends the background services in both cases.
                    return heard.Exit.WaitOne(TimeSpan.FromSeconds(10)) ? 0 : 1;
                }
                finally
                {
                    ServiceManager.Get<IEventBroker>().UnregisterSubscriber(heard);
                    EndBackgroundServices(this);
                }
            });

            Assert.Equal(0, exit);
        }

        [Fact]
        public void EveryResourceStringOfTheProgramIsFound()
        {
            Type strings = Program.GetType("PelvaVio.ResourceStrings", true);
            // Public and non-public static string properties are both checked; a null or empty
            // value is reported as missing.
            var missing = strings.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(p => p.PropertyType == typeof(string))
                .Where(p => string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name)
                .ToList();
            // The nested FormatStrings type is checked the same way, through its public
            // properties.
            var formats = strings.GetNestedType("FormatStrings").GetProperties()
                .Where(p => string.IsNullOrEmpty((string)p.GetValue(null)))
                .Select(p => p.Name);

            Assert.Empty(missing.Concat(formats));
        }

        [Fact]
        public void ScanSnapMenuItemStartsTheProfileMakerWhichAddsBothProfiles()
        {
            // ScanSnap Manager 5 with no profile of its own yet, in a user profile of this test's.
            string software = @"SOFTWARE\" + (IntPtr.Size == 8 ? @"Wow6432Node\" : "");
            string profile = Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid().ToString("N"));
            string scanSnap = Path.Combine(profile, "Application Data/PFU/ScanSnap");
            Directory.CreateDirectory(scanSnap);
            // An empty profile list (COUNT=0) and a monitor config with no user applications, for
            // the profile maker to fill in.
            File.WriteAllText(Path.Combine(scanSnap, "ConfigList.cfg"), "[CONFIG_C]\nCOUNT=0\n");
            File.WriteAllText(Path.Combine(scanSnap, "PfuSsMon32.cfg"), "[CONFIG_C]\nConfigIndex=0\nScanSnapMenu=1\nEScanMsg=0\nAppSettingPos=0\n[USERAPP]\nAppCnt=0\n");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(software + @"Microsoft\Windows\CurrentVersion\App Paths\PfuSsMon.exe"))
            {
                key.SetValue("path", scanSnap);
                key.Flush();
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(software + @"PFU\ScanSnap Manager\V50"))
                key.Flush();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(software + "BelnoRen"))
            {
                key.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
                key.Flush();
            }
            string oldProfile = Environment.GetEnvironmentVariable("USERPROFILE");
            // The ScanSnap folder sits under this replaced user profile. The finally restores the
            // old profile and removes every key and folder made here.
            Environment.SetEnvironmentVariable("USERPROFILE", profile);
            string list = Path.Combine(scanSnap, "ConfigList.cfg");
            try
            {
                Run(args =>
                {
                    using (var menu = new MenuHost(null))
                    {
                        menu.Init();
                        // The files are polled after Run rather than checked at once, because the
                        // profile maker writes them later.
                        menu.CreateDelegate("fujitsuintegration")(this, EventArgs.Empty);
                    }
                    EndBackgroundServices(this);
                    return 0;
                });
                // Polls up to 300 times at 100 ms, about 30 seconds, until the Inbox profile
                // appears. The asserts below fail if it never does.
                for (int i = 0; i < 300 && !File.ReadAllText(list).Contains("BelnoRen Inbox"); i++)
                    Thread.Sleep(100);

                Assert.Contains("NAME=BelnoRen Toolbar", File.ReadAllText(list));
                Assert.Contains("NAME=BelnoRen Inbox", File.ReadAllText(list));
                string common = File.ReadAllText(Path.Combine(scanSnap, "PfuSsMon32.cfg"));
                Assert.Contains("PelvaVio.Client.ScanReceived.exe", common);
                Assert.Contains("PelvaVio.Client.ScanReceivedInbox.exe", common);
            }
            finally
            {
                Environment.SetEnvironmentVariable("USERPROFILE", oldProfile);
                // With false, DeleteSubKeyTree does not throw if the key is already gone.
                Registry.LocalMachine.DeleteSubKeyTree(software + "BelnoRen", false);
                Registry.LocalMachine.DeleteSubKeyTree(software + "PFU", false);
                Registry.LocalMachine.DeleteSubKeyTree(software + @"Microsoft\Windows\CurrentVersion\App Paths\PfuSsMon.exe", false);
                Directory.Delete(profile, true);
            }
        }

        public class ExitListener
        {
            /// <summary>
            /// Starts unset. It is set when the broker calls OnExitRequest, and the semaphore test
            /// waits on it.
            /// </summary>
            public readonly ManualResetEvent Exit = new ManualResetEvent(false);

            [EventSubscription("event://PelvaVio/ExitRequest")]
            public void OnExitRequest(object sender, ExitRequestEventArgs args)
            {
                Exit.Set();
            }
        }
    }
}
