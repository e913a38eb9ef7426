using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.FileRouter.UI;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 035's File Router service watching the "Upload to BelnoRen" folder of a signed-in client:
    /// each file dropped there is offered as a FileRouterTask (the task 036's dialog opens on;
    /// here the task's view records the file and cancels it, as the dialog's Cancel does).
    /// </summary>
    [Collection("Services")]
    public class FileRouterTests : IDisposable
    {
        private const string OptionsKey = @"HKEY_CURRENT_USER\Software\BelnoRenCorporation\Options";
        private const string FolderValue = "UploadToBelnoRen";

        private readonly object _oldFolder = Registry.GetValue(OptionsKey, FolderValue, null);
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
        private readonly SignedInClient _client;

        public FileRouterTests()
        {
            Directory.CreateDirectory(_folder);
            Registry.SetValue(OptionsKey, FolderValue, _folder);
            try
            {
                _client = new SignedInClient(ServiceLocation.ClientServices);
            }
            catch
            {
                // xunit does not dispose a test class whose constructor failed.
                RestoreFolder();
                throw;
            }
        }

        public void Dispose()
        {
            _client.Dispose();
            RestoreFolder();
        }

        private void RestoreFolder()
        {
            if (_oldFolder != null)
                Registry.SetValue(OptionsKey, FolderValue, _oldFolder);
            else
                using (RegistryKey options = Registry.CurrentUser.OpenSubKey(@"Software\BelnoRenCorporation\Options", true))
                    options.DeleteValue(FolderValue, false);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void DroppedFileIsOfferedForRoutingAndCancelledFileMovesToCanceled()
        {
            var offered = new BlockingCollection<string>();
            new RoutingView(offered);

            string temporary = Path.Combine(_folder, "scan.tmp");
            string invoice = Path.Combine(_folder, "invoice.pdf");
            File.WriteAllText(temporary, "partial");
            File.WriteAllText(invoice, "%PDF-1.4");

            string file;
            Assert.True(offered.TryTake(out file, SignedInClient.Timeout), "waiting for the routing task");
            Assert.Equal(invoice, file);

            string canceled = Path.Combine(Path.Combine(_folder, "Canceled"), "invoice.pdf");
            for (int i = 0; i < 50 && !File.Exists(canceled); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(canceled));
            Assert.False(File.Exists(invoice));

            // The next crawls (every 5 s) leave the ignored file alone and offer nothing more.
            Assert.False(offered.TryTake(out file, TimeSpan.FromSeconds(6)), "offered again: " + file);
            Assert.True(File.Exists(temporary));
        }

        /// <summary>
        /// Shows the File Router task as the user cancelling it: the file goes back through
        /// RouteFileTo.OnCancelUpload (ScanProgramsTests uses it too).
        /// </summary>
        internal sealed class RoutingView : UIManager<FileRouterTask>
        {
            public RoutingView(BlockingCollection<string> offered)
                : base(CommonTasks.FileRouter, new Canceling(offered))
            {
            }

            private sealed class Canceling : IViewController
            {
                private readonly BlockingCollection<string> _offered;

                public Canceling(BlockingCollection<string> offered)
                {
                    _offered = offered;
                }

                public bool Show(FileRouterTask context)
                {
                    _offered.Add(context.Filename);
                    RouteFileTo.OnCancelUpload(context.Filename);
                    return false;
                }

                public void Focus()
                {
                }

                public bool Cancel()
                {
                    return false;
                }
            }
        }
    }
}
