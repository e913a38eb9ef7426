/*
 * Drives the scan-receiving programs, the scanner host's plug-in and the per-scanner job
 * registration against real registry and file-system state, then checks where the files land. The
 * constructor creates an upload folder and a scans folder, records the previous upload-folder
 * registry value and points that value at the new folder. Dispose restores or deletes that value
 * and removes both folders, so no test sees another's uploads. Scan writes a small file into the
 * scans folder to play the scanner's output. Each test feeds such files through one entry point
 * and looks for them under the upload folder or its Inbox subfolder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using COTPluginIF;
using Microsoft.Win32;
using PelvaVio.Client.CanonJobAutomation.UI;
using PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration;
using PelvaVio.Client.CaptureOnTouch;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The programs a scanner's software starts (PelvaVio.Client.ScanReceived(.Inbox).exe), the Canon
    /// CaptureOnTouch plug-in that starts them, and the Canon job registration that names them.
    /// Each test points the user's "Upload to BelnoRen" folder at a temporary folder of its own.
    /// </summary>
    [Collection("Services")]
    public class ScanProgramsTests : IDisposable
    {
        private const string OptionsKey = @"HKEY_CURRENT_USER\Software\BelnoRenCorporation\Options";
        private const string FolderValue = "UploadToBelnoRen";
        private const string OneTouchKey = @"Software\Canon Electronics Inc.\OneTouch";

        /// <summary>
        /// Read before the constructor overwrites it; null means the value did not exist, and
        /// Dispose then deletes the value instead of restoring it.
        /// </summary>
        private readonly object _oldFolder = Registry.GetValue(OptionsKey, FolderValue, null);
        /// <summary>
        /// GUID suffixes give each test instance its own folders, so leftovers from earlier runs
        /// cannot collide with them.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
        private readonly string _scans = Path.Combine(Path.GetTempPath(), "scans-" + Guid.NewGuid().ToString("N"));

        public ScanProgramsTests()
        {
            Directory.CreateDirectory(_folder);
            Directory.CreateDirectory(_scans);
            // Registry.SetValue with a full HKEY_CURRENT_USER path creates the key when it is
            // absent, so the OpenSubKey that follows finds it.
            Registry.SetValue(OptionsKey, FolderValue, _folder);
            // Mono writes its registry to disk lazily: flushed now, so the programs the plug-in
            // starts read the folder too.
            using (RegistryKey options = Registry.CurrentUser.OpenSubKey(@"Software\BelnoRenCorporation\Options"))
                options.Flush();
        }

        public void Dispose()
        {
            // When no value existed before, the key is opened writable and the value removed;
            // passing false to DeleteValue keeps this from throwing if the value is already gone.
            if (_oldFolder != null)
                Registry.SetValue(OptionsKey, FolderValue, _oldFolder);
            else
                using (RegistryKey options = Registry.CurrentUser.OpenSubKey(@"Software\BelnoRenCorporation\Options", true))
                    options.DeleteValue(FolderValue, false);
            Directory.Delete(_folder, true);
            Directory.Delete(_scans, true);
        }

        private string Scan(string name)
        {
            string path = Path.Combine(_scans, name);
            // Only a PDF header is written; the tests check where the file goes, not what it
            // holds.
            File.WriteAllText(path, "%PDF-1.4");
            return path;
        }

        [Fact]
        public void ScanForTheInboxIsOfferedByTheRunningClient()
        {
            // With -attachinbox the program hands the file to a running client, so one is signed
            // in here, and its router reports the routed name to the view below.
            using (new SignedInClient(ServiceLocation.ClientServices))
            {
                var offered = new BlockingCollection<string>();
                // The view is kept in no variable: constructing it is enough for it to add routed
                // file names to offered.
                new FileRouterTests.RoutingView(offered);
                string scan = Scan("receipt.pdf");

                // Exit code 0 reports only the hand-off; the routed file arrives later, hence the
                // timed wait.
                Assert.Equal(0, ScanReceived.Program.Main(new[] { "-attachinbox", scan }));

                string file;
                Assert.True(offered.TryTake(out file, SignedInClient.Timeout), "waiting for the routing task");
                // The router names its Inbox folder with a backslash (MONO_IOMAP maps it).
                Assert.Equal(Path.Combine(Path.Combine(_folder, "Inbox"), "receipt.pdf"), file.Replace('\\', '/'));
                Assert.True(File.Exists(scan), "the scanner's own file is left to it");
            }
        }

        [Fact]
        public void ScanOfAWaitingNameIsKeptBesideItAndNoFileFails()
        {
            // Without -attachinbox the scan goes straight into the upload folder. Running twice on
            // one name shows the collision rule: the second copy becomes "scan (1).pdf" instead of
            // overwriting the first.
            string scan = Scan("scan.pdf");

            Assert.Equal(0, ScanReceived.Program.Main(new[] { scan }));
            Assert.Equal(0, ScanReceived.Program.Main(new[] { scan }));
            Assert.True(File.Exists(Path.Combine(_folder, "scan.pdf")));
            Assert.True(File.Exists(Path.Combine(_folder, "scan (1).pdf")));

            // A missing source file gives exit code -1 rather than an exception.
            Assert.Equal(-1, ScanReceived.Program.Main(new[] { "-attachinbox", Path.Combine(_scans, "missing.pdf") }));
        }

        [Fact]
        public void PluginJobSendsItsFilesWhereItsSettingSays()
        {
            ICOTPlugin plugin = new CaptureOnTouchPlugin();
            // Both ids start empty; CreateID and CopyID fill them through ref with the plug-in's
            // new job ids.
            Guid job = Guid.Empty, copy = Guid.Empty;
            Assert.Equal(COTPluginException.S_OK, plugin.CreateID(ref job));
            try
            {
                // A new job does not attach to the Inbox by default; saving the setting under the
                // job's id is what CopyID then carries over to the new id.
                Assert.False(PluginSetting.Load(job).AttachToInbox);
                new PluginSetting { AttachToInbox = true }.Save(job);

                Assert.Equal(COTPluginException.S_OK, plugin.CopyID(job, ref copy));
                Assert.True(PluginSetting.Load(copy).AttachToInbox);
                // After a delete, a second DeleteID and an Execute on the same id both return the
                // not-found code rather than throwing.
                Assert.Equal(COTPluginException.S_OK, plugin.DeleteID(copy));
                Assert.Equal(COTPluginException.PLUGIN_ERROR_GUIDNOTFOUND, plugin.DeleteID(copy));
                Assert.Equal(COTPluginException.PLUGIN_ERROR_GUIDNOTFOUND, plugin.Execute(copy, Scan("a.pdf"), false, IntPtr.Zero));

                string first = Scan("page1.pdf"), second = Scan("page2.pdf");
                // Several scans go in as one string of newline-separated paths; with the third
                // argument true the originals may be deleted after sending, which the last
                // assertion checks.
                Assert.Equal(COTPluginException.S_OK, plugin.Execute(job, first + "\n" + second, true, IntPtr.Zero));
                Assert.True(File.Exists(Path.Combine(Path.Combine(_folder, "Inbox"), "page1.pdf")));
                Assert.True(File.Exists(Path.Combine(Path.Combine(_folder, "Inbox"), "page2.pdf")));
                Assert.False(File.Exists(first), "the host allowed the plug-in to delete its files");
            }
            finally
            {
                // Deletes the job even after a failed assertion, so its setting does not outlive
                // the test.
                plugin.DeleteID(job);
            }
        }

        [Fact]
        public void CanonJobsAreRegisteredPerScannerUntilItsJobListIsFull()
        {
            // A random six-character suffix gives an instance key that no real scanner uses.
            string instance = "DR-T" + Guid.NewGuid().ToString("N").Substring(0, 6) + " CaptureOnTouch";
            // Closed at once: only the key's existence matters here.
            Registry.CurrentUser.CreateSubKey(OneTouchKey + "\\" + instance).Close();
            try
            {
                // An instance the user never opened holds no FirstScanDlg and is not configured.
                Assert.Throws<BelnoRen.Client.CaptureOnTouchUserSettingsNotFoundException>(() => JobAutomationRegistrationUtil.AssertConfigurable());

                Registry.SetValue(@"HKEY_CURRENT_USER\" + OneTouchKey + "\\" + instance, "FirstScanDlg", 1);
                JobAutomationRegistrationUtil.AssertConfigurable();

                // Exactly one status comes back, for this test's single instance.
                COTRegistrationStatus status = Assert.Single(JobAutomationRegistrationUtil.RegisterCaptureOnTouchJobs());
                Assert.True(status.Success, status.Status);
                // Each registration writes a pair of jobs: Job1 starts the plain program, Job2 the
                // Inbox variant.
                using (RegistryKey job = Registry.CurrentUser.OpenSubKey(OneTouchKey + "\\" + instance + "\\Job1"))
                {
                    Assert.Equal("BelnoRen Toolbar", job.GetValue("title"));
                    Assert.EndsWith("PelvaVio.Client.ScanReceived.exe", (string)job.GetValue("app path"));
                }
                using (RegistryKey job = Registry.CurrentUser.OpenSubKey(OneTouchKey + "\\" + instance + "\\Job2"))
                    Assert.EndsWith("PelvaVio.Client.ScanReceivedInbox.exe", (string)job.GetValue("app path"));

                // Ten slots: three more pairs fit (up to slot 8), then two jobs no longer do.
                for (int i = 0; i < 3; i++)
                    Assert.True(JobAutomationRegistrationUtil.RegisterCaptureOnTouchJobs()[0].Success);
                // The fifth registration fails with a status message instead of an exception.
                status = JobAutomationRegistrationUtil.RegisterCaptureOnTouchJobs()[0];
                Assert.False(status.Success);
                Assert.Equal("The scanner has no room for two more jobs.", status.Status);
            }
            finally
            {
                // DeleteSubKeyTree removes the instance together with every job written under it.
                Registry.CurrentUser.DeleteSubKeyTree(OneTouchKey + "\\" + instance);
            }
        }
    }
}
