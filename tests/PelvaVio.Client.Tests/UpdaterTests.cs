using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Updater;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The updater program (060 PelvaVio.Client.Updater.exe): "launch" starts a copy of the update's
    /// updater from a temp folder with "update"; "update" lays an unpacked update over
    /// the client's directory after backing it up under BackupDirectory\&lt;version&gt; and reports
    /// in its Status form; "restore" puts the newest backup back. Needs Xvfb (the Status form).
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "UpdaterTests-" + Guid.NewGuid().ToString("N"));
        private readonly string _base;
        private string _statusSubTitle;

        public UpdaterTests()
        {
            _base = Directory.CreateDirectory(Path.Combine(_root, "base")).FullName;
            File.WriteAllText(Path.Combine(_base, "PelvaVio.Client.Library.dll"), "old library");
            File.WriteAllText(Path.Combine(_base, "README.txt"), "old readme");
            // the Status form closes as soon as it is up, keeping what it shows
            Application.Idle += CloseStatus;
        }

        public void Dispose()
        {
            Application.Idle -= CloseStatus;
            Directory.Delete(_root, true);
            foreach (string version in new[] { "990.0.0.9", "990.0.0.10", "990.0.0.11", "990.0.0.12", "notaversion" })
            {
                string backup = Path.Combine(ClientConstants.BackupDirectory, version);
                if (Directory.Exists(backup))
                    Directory.Delete(backup, true);
            }
        }

        private void CloseStatus(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                Status status = form as Status;
                if (status != null && status.Visible)
                {
                    _statusSubTitle = status.SubTitleText;
                    status.Close();
                    return;
                }
            }
        }

        /// <summary>An unpacked update as the client leaves it: Update.a.b.c.d beside its manifest.</summary>
        private string MakeUpdate(string version)
        {
            string[] parts = version.Split('.');
            string update = Directory.CreateDirectory(Path.Combine(_root, "Update." + version)).FullName;
            File.WriteAllText(update + ".xml", string.Format(
                "<UpdateInfoReply><MajorVersion>{0}</MajorVersion><MinorVersion>{1}</MinorVersion><BuildNumber>{2}</BuildNumber>" +
                "<PrivateNumber>{3}</PrivateNumber><Explanation>Release notes</Explanation></UpdateInfoReply>", parts[0], parts[1], parts[2], parts[3]));
            File.WriteAllText(Path.Combine(update, "PelvaVio.Client.Library.dll"), "new library");
            Directory.CreateDirectory(Path.Combine(update, "plugins"));
            File.WriteAllText(Path.Combine(update, "plugins", "New.dll"), "new plug-in");
            return update;
        }

        [Fact]
        public void UpdateBacksUpAndReplacesTheFilesAndRestorePutsTheNewestBackupBack()
        {
            // an older backup (9 < 10 as numbers, not as text) and a folder that names no version
            Directory.CreateDirectory(Path.Combine(ClientConstants.BackupDirectory, "990.0.0.9"));
            Directory.CreateDirectory(Path.Combine(ClientConstants.BackupDirectory, "notaversion"));
            string update = MakeUpdate("990.0.0.10");
            // a program of the folder, not the updater's child, that ends by itself a second later: it is
            // waited for, not ended (its name is its file's; the wrapping shell reaps it)
            string program = Path.Combine(_base, "UpdaterTestsSh"), ended = Path.Combine(_root, "ended");
            File.Copy("/bin/sh", program);
            File.WriteAllText(program + ".exe", "");
            File.WriteAllText(Path.Combine(_root, "run.sh"), string.Format("'{0}' -c \"sleep 1; touch '{1}'\"\ntrue\n", program, ended));
            Process.Start(new ProcessStartInfo("/bin/sh", Path.Combine(_root, "run.sh")) { UseShellExecute = false });
            System.Threading.Thread.Sleep(300);

            new PerformUpdate(_base, update).Execute();

            Assert.True(File.Exists(ended));
            Assert.Equal("Update to BelnoRen version 990.0.0.10 is complete.", _statusSubTitle);
            Assert.Equal("new library", File.ReadAllText(Path.Combine(_base, "PelvaVio.Client.Library.dll")));
            Assert.Equal("new plug-in", File.ReadAllText(Path.Combine(_base, "plugins", "New.dll")));
            Assert.Equal("old readme", File.ReadAllText(Path.Combine(_base, "README.txt")));
            string backup = Path.Combine(ClientConstants.BackupDirectory, "990.0.0.10");
            Assert.Equal("old library", File.ReadAllText(Path.Combine(backup, "PelvaVio.Client.Library.dll")));
            Assert.False(Directory.Exists(update));   // cleared when the Status form closed

            new RestoreUpdate(_base).Execute();

            Assert.Equal("old library", File.ReadAllText(Path.Combine(_base, "PelvaVio.Client.Library.dll")));
        }

        [Fact]
        public void LaunchStartsACopyOfTheUpdatesUpdaterThatLoadsTheBaseFoldersAssembliesAndUpdates()
        {
            // the base folder holds the build's assemblies, the update only what the launch step copies
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dll in Directory.GetFiles(bin, "*.dll"))
                File.Copy(dll, Path.Combine(_base, Path.GetFileName(dll)), true);
            string update = MakeUpdate("990.0.0.12");
            foreach (string file in new[] { "PelvaVio.Client.Updater.exe", "PelvaVio.Client.Updater.exe.config", "PelvaVio.Core.dll", "log4net.dll" })
                File.Copy(Path.Combine(bin, file), Path.Combine(update, file));
            File.Delete(Path.Combine(update, "PelvaVio.Client.Library.dll"));
            File.WriteAllText(Path.Combine(update, "README.txt"), "new readme");

            // without a display the temp updater's Status form fails after the update and it ends
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(bin, "PelvaVio.Client.Updater.exe"), string.Format("launch \"{0}\" \"{1}\"", _base, update));
            start.UseShellExecute = false;
            start.EnvironmentVariables.Remove("DISPLAY");
            using (Process launch = Process.Start(start))
                Assert.True(launch.WaitForExit(30000));

            // the update's subfolders are copied last
            string plugin = Path.Combine(_base, "plugins", "New.dll");
            for (int wait = 0; wait < 300 && !File.Exists(plugin); wait++)
                System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(500);
            Assert.Equal("new plug-in", File.ReadAllText(plugin));
            Assert.Equal("new readme", File.ReadAllText(Path.Combine(_base, "README.txt")));
        }

        [Fact]
        public void UpdateWithoutItsManifestLeavesTheClientAloneAndShowsTheError()
        {
            string update = MakeUpdate("990.0.0.11");
            File.Delete(update + ".xml");

            new PerformUpdate(_base, update).Execute();

            Assert.Equal("The update did not complete, because of this error.", _statusSubTitle);
            Assert.Equal("old library", File.ReadAllText(Path.Combine(_base, "PelvaVio.Client.Library.dll")));
            Assert.False(Directory.Exists(Path.Combine(ClientConstants.BackupDirectory, "990.0.0.11")));
        }
    }
}
