/*
 * Tests the managed temp-file service loaded from the test profile: temp files and folders in a
 * locked working folder, splitting a file into chunks and assembling it again, with or without
 * compression, resumable uploads and downloads that survive a restart, and backing a folder up to
 * a zip and restoring it. Each test instance makes its own root folder under the system temp path.
 * TempFileServices.Load points the service's temp and AppData folders into that root and reloads
 * the services, and Dispose unloads them and deletes the root. All tests share the process-wide
 * Loader, so the class sits in the "Services" xUnit collection, whose classes do not run in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using BelnoRen.Shared;
using Ionic.Zip;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Utils;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// Loads the test profile Shared.Test (the settings and ManagedTempFileService, as its own
    /// attribute lists it), with the service's temp and AppData folders inside root.
    /// </summary>
    internal static class TempFileServices
    {
        public static IManagedTempFileService Load(string root)
        {
            // Unloading first makes Load start the service anew, and the start is when it reads
            // the variables set below.
            Loader.Instance.Unload();
            // The service reads %temp% (lower case, and Linux names are case sensitive) and the
            // AppData folder, which Mono takes from XDG_CONFIG_HOME, once as it starts.
            string temp = Environment.GetEnvironmentVariable("temp");
            string appData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("temp", Path.Combine(root, "temp"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "appdata"));
            try
            {
                Loader.Instance.Load(ServiceLocation.Shared, ServiceConfiguration.Test);
            }
            finally
            {
                // The previous values come back even if Load fails, so the rest of the process
                // keeps its own settings.
                Environment.SetEnvironmentVariable("temp", temp);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            }
            // The service's thread sweeps its new working folder once at start; files are made
            // after that.
            Thread.Sleep(300);
            // The service comes from the global ServiceManager that Load filled, so only one
            // loaded instance exists at a time.
            return ServiceManager.Get<IManagedTempFileService>();
        }
    }

    /// <summary>
    /// Keeps the messages and the last progress a job reports, as a progress panel shows them.
    /// </summary>
    internal class RecordingStatus : IStatus
    {
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Only the latest progress report is kept.
        /// </summary>
        public ProgressDetail Progress;
        public void ReportStatus(StatusDetail status) { Messages.Add(status.Message); }
        public void ReportProgress(ProgressDetail progress) { Progress = progress; }
        /// <summary>
        /// Clear, error and data reports are ignored.
        /// </summary>
        public void ClearStatus() { }
        public void ReportError(ErrorDetail error) { }
        public void ReportData(object data) { }
    }

    /// <summary>
    /// Temp files and folders, chunked transfers, the resumable transfer list and folder backup
    /// and restore, through the service the loader hands out.
    /// </summary>
    [Collection("Services")]
    public class FilesTests : IDisposable
    {
        /// <summary>
        /// A unique root per test instance; xUnit builds a new instance for each test, so tests
        /// never see each other's files.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "FilesTests-" + Guid.NewGuid().ToString("N"));

        public FilesTests()
        {
            Directory.CreateDirectory(_root);
        }

        public void Dispose()
        {
            // Unloads before deleting, so the service has removed its working folder and released
            // its lock file.
            Loader.Instance.Unload();
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Writes each named file with the text "folder:file", so a later check can tell which
        /// folder a file's content came from.
        /// </summary>
        string Folder(string name, params string[] files)
        {
            string dir = Path.Combine(_root, name);
            Directory.CreateDirectory(dir);
            foreach (string f in files)
                File.WriteAllText(Path.Combine(dir, f), name + ":" + f);
            return dir;
        }

        /// <summary>
        /// A fixed seed gives the same bytes on every call, so two calls with the same length
        /// produce equal arrays.
        /// </summary>
        static byte[] Bytes(int length)
        {
            var data = new byte[length];
            new Random(7).NextBytes(data);
            return data;
        }

        [Fact]
        public void TempItemsLiveInALockedWorkingFolderThatIsRemovedOnUnload()
        {
            // A folder left by an earlier run, with no process holding its lock file.
            string abandoned = Folder("temp/PelvaVio/0000-1", "locked", "left.tmp");
            var service = TempFileServices.Load(_root);
            // The service deleted the abandoned folder at start, because no process held its lock.
            Assert.False(Directory.Exists(abandoned));

            IManagedTempFile text = service.CreateWithExtension("txt", "hello");
            string textPath = text.Path;
            // The working folder is the parent folder of any temp file.
            string working = Path.GetDirectoryName(textPath);
            Assert.True(service.IsTempPath(textPath));
            Assert.Equal(".txt", Path.GetExtension(textPath));
            Assert.Equal("hello", File.ReadAllText(textPath));
            // The lock file marks the working folder as held by this process.
            Assert.True(File.Exists(Path.Combine(working, "locked")));
            // Disposing a temp file deletes it.
            text.Dispose();
            Assert.False(File.Exists(textPath));

            // A working copy is written back over its original by Finish.
            string original = Path.Combine(Folder("docs", "letter.txt"), "letter.txt");
            IManagedTempFile copy = service.CreateFrom(original, false);
            string copyPath = copy.Path;
            File.WriteAllText(copyPath, "edited");
            // Finish copies the temp file over its original and then deletes the temp copy.
            copy.Finish();
            Assert.Equal("edited", File.ReadAllText(original));
            Assert.False(File.Exists(copyPath));

            IManagedTempDirectory dir = service.CreateDirectory();
            File.WriteAllText(Path.Combine(dir.Directory, "a.txt"), "a");
            Assert.True(service.IsTempPath(dir.Directory));
            dir.Dispose();
            Assert.False(Directory.Exists(dir.Directory));

            // This file is never disposed; Unload still removes it together with the whole working
            // folder.
            service.Create(new byte[] { 1, 2, 3 });
            Loader.Instance.Unload();
            Assert.False(Directory.Exists(working));
        }

        [Fact]
        public void FileSplitIntoChunksIsAssembledAgain()
        {
            var service = TempFileServices.Load(_root);
            byte[] data = Bytes(2500);
            string target = Path.Combine(_root, "out.bin");
            // A chunk size of 1000 splits 2500 bytes into chunks of 1000, 1000 and 500.
            using (var splitter = new FileSplitter(service.Create(data), new FileSplitterConfiguration(1000)))
            {
                FileChunkInformation info = splitter.FileChunkInformation;
                Assert.Equal(3, info.Chunks);
                Assert.Equal(500, info.LastChunkSize);
                Assert.False(info.Compressed);
                using (var assembler = new FileAssembler(service.Create(target), info))
                {
                    // Add returns true only for the last chunk, once the file is complete.
                    Assert.False(assembler.Add(splitter[0]));
                    Assert.False(assembler.Add(splitter[1]));
                    Assert.True(assembler.Add(splitter[2]));
                }
            }
            Assert.Equal(data, File.ReadAllBytes(target));
        }

        [Fact]
        public void CompressedTransferIsInflatedWhenTheLastChunkArrives()
        {
            var service = TempFileServices.Load(_root);
            // The 21-character line repeated 1000 times gives 21000 very repetitive bytes, so
            // compression shrinks them.
            byte[] data = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("debit;credit;balance\n", 1000)));
            string target = Path.Combine(_root, "ledger.csv");
            // With the second configuration argument this input is compressed: Length is the
            // compressed size and OriginalLength the input's size.
            using (var splitter = new FileSplitter(service.Create(data), new FileSplitterConfiguration(1000, 100)))
            {
                FileChunkInformation info = splitter.FileChunkInformation;
                Assert.True(info.Compressed);
                Assert.Equal(data.Length, info.OriginalLength);
                Assert.True(info.Length < data.Length);
                using (var assembler = new FileAssembler(service.Create(target), info))
                {
                    // The chunk count follows the compressed length, and only the last Add returns
                    // true, which is when the target is written inflated.
                    for (int i = 0; i < info.Chunks; i++)
                        Assert.Equal(i == info.Chunks - 1, assembler.Add(splitter[i]));
                }
            }
            Assert.Equal(data, File.ReadAllBytes(target));
        }

        [Fact]
        public void ChunksAreTakenOnlyInOrderAndInsideTheFile()
        {
            var service = TempFileServices.Load(_root);
            string target = Path.Combine(_root, "out.bin");
            using (var splitter = new FileSplitter(service.Create(Bytes(2500)), new FileSplitterConfiguration(1000)))
            using (var assembler = new FileAssembler(service.Create(target), splitter.FileChunkInformation))
            {
                // Chunk 1 missing: chunk 2 is refused, and so is chunk 0 a second time.
                Assert.False(assembler.Add(splitter[0]));
                Assert.Throws<InvalidOperationException>(() => assembler.Add(splitter[2]));
                Assert.Throws<InvalidOperationException>(() => assembler.Add(splitter[0]));
                // The refused Adds did not move NextChunk, so it is still 1.
                Assert.Equal(1, assembler.NextChunk);
                Assert.False(assembler.Complete);

                // Three chunks give indexes 0 to 2, and a read of 600 bytes from offset 2000 would
                // end at 2600, past the 2500-byte file.
                Assert.Throws<IndexOutOfRangeException>(() => splitter[3]);
                Assert.Throws<IndexOutOfRangeException>(() => splitter.ReadRange(2000, 600));
            }
            // The assembly was never completed, so disposing the assembler leaves no target file.
            Assert.False(File.Exists(target));
        }

        [Fact]
        public void ResumableDownloadIsFoundAfterARestartAndFinishedFromWhereItStopped()
        {
            var service = TempFileServices.Load(_root);
            // Unique ids keep this test's resume entries apart from any others, which FilterToUser
            // relies on.
            string userId = "User:" + UniqueId.New();
            string docId = "Document:" + UniqueId.New();
            string destination = Path.Combine(_root, "report.pdf");
            byte[] data = Bytes(2500);

            // One chunk has arrived when the download is made resumable.
            IManagedTempFile download = service.Create(destination);
            // The first 1000 bytes stand for the chunk that had already arrived.
            File.WriteAllBytes(download.Path, data.Take(1000).ToArray());
            // AsResumable gives a resume file in the service's resume folder, tied to the user,
            // the document id and the download direction.
            IManagedResumeFile resume = download.AsResumable(userId, docId, ResumeType.Download);
            Assert.True(service.IsResumePath(resume.Path));
            string resumeDir = Path.GetDirectoryName(resume.Path);
            // A file whose name is not a transfer, used to check that the service deletes such
            // files at start.
            File.WriteAllText(Path.Combine(resumeDir, "not-a-transfer.running"), "");

            // A new start finds it again: left Running, it is now Waiting; the bad name is deleted.
            Loader.Instance.Unload();
            service = TempFileServices.Load(_root);
            Assert.Empty(service.GetResumables(FileStatus.Running));
            Assert.False(File.Exists(Path.Combine(resumeDir, "not-a-transfer.running")));
            IManagedResumeFile waiting = Assert.Single(service.GetResumables(FileStatus.Waiting).FilterToUser(userId));
            Assert.Equal(docId, waiting.Id);
            Assert.Equal(ResumeType.Download, waiting.ResumeType);
            // The resume file still knows the destination given when the download was created.
            Assert.Equal(destination, waiting.OriginalPath);

            // Describes the same 2500-byte, three-chunk, uncompressed file that a splitter with
            // 1000-byte chunks would report.
            var info = new FileChunkInformation(2500, 2500, 3, false, 1000);
            using (var assembler = new FileAssembler(waiting, info))
            {
                // The assembler continues after the bytes already on disk, so NextChunk starts at
                // 1.
                Assert.Equal(1, assembler.NextChunk);
                Assert.False(assembler.Add(new FileChunk(1, data.Skip(1000).Take(1000).ToArray())));
                Assert.True(assembler.Add(new FileChunk(2, data.Skip(2000).ToArray())));
                // OnSuccess places the result at the destination and empties the resume folder, as
                // the next two checks show.
                assembler.OnSuccess();
            }
            Assert.Equal(data, File.ReadAllBytes(destination));
            Assert.Empty(Directory.GetFiles(resumeDir));
        }

        [Fact]
        public void PausedUploadIsFoundByItsFileNameAndResumed()
        {
            var service = TempFileServices.Load(_root);
            string userId = "User:" + UniqueId.New();
            string docId = "Document:" + UniqueId.New();
            byte[] data = Bytes(2500);
            string paused;
            FileChunkInformation info;
            using (var splitter = new FileSplitter(service.Create(data), new FileSplitterConfiguration(1000)))
            {
                info = splitter.FileChunkInformation;
                // MakeResumable followed by MoveToState(Paused) leaves exactly one paused upload
                // for this user.
                splitter.MakeResumable(userId, docId);
                splitter.MoveToState(FileStatus.Paused);
                paused = Assert.Single(service.GetResumables(FileStatus.Paused).FilterToUser(userId)).Path;
            }

            // GetPausedResumeFile finds the transfer from its path alone.
            IManagedResumeFile found = Assert.Single(service.GetPausedResumeFile(paused));
            Assert.Equal(ResumeType.Upload, found.ResumeType);
            Assert.Equal(docId, found.Id);
            // A new splitter on the found file with the saved chunk information serves any chunk;
            // chunk 2 is the last 500 bytes.
            using (var resumed = new FileSplitter(found, info))
            using (FileChunk chunk = resumed[2])
                Assert.Equal(data.Skip(2000).ToArray(), chunk.File.Data);
        }

        [Fact]
        public void FolderIsBackedUpToZipAndRestoredOverAnOlderCopy()
        {
            var service = TempFileServices.Load(_root);
            // Three files, of which the "*.log" exclusion leaves two to back up.
            string company = Folder("company", "books.qbw", "books.tlg", "trace.log");
            IManagedTempFile zip;
            using (IManagedSaveCollection save = service.CreateCollectionFrom(company, "*.*", new[] { "*.log" }))
            {
                // AssureAcquisition checks that the files can be taken, throwing for an empty or
                // locked folder, and is called before Finish.
                save.AssureAcquisition();
                Assert.Equal(2, save.Count);
                var saving = new RecordingStatus();
                zip = save.Finish(saving);
                Assert.Equal(new[] { "Creating Archive..." }, saving.Messages);
                // While zipping, progress ends at 100.
                Assert.Equal(100, saving.Progress.Current);
            }

            // The target already has an older books.qbw and a file that the backup does not
            // contain.
            string restored = Folder("restored", "books.qbw", "stale.qbw");
            string before = Path.Combine(_root, "before.zip");
            using (zip)
            using (IManagedTempDirectory unpacked = service.Unpack(zip))
            using (IManagedRestoreCollection restore = service.SaveCollectionTo(restored, "*.*", null))
            {
                restore.AssureAcquisition();
                // BackupBefore zips the target's current files to "before.zip" ahead of the
                // restore.
                restore.BackupBefore(null, before);
                var restoring = new RecordingStatus();
                restore.Finish(restoring, unpacked);
                Assert.Equal(new[] { "Extracting Archive..." }, restoring.Messages);
                // During the restore, progress counts files, so it ends at 2 of 2.
                Assert.Equal(2, restoring.Progress.Current);
                Assert.Equal(2, restoring.Progress.Max);
            }

            // The restore replaces the folder's contents: stale.qbw is gone, and books.qbw holds
            // the backed-up company text.
            Assert.Equal(new[] { "books.qbw", "books.tlg" }, Directory.GetFiles(restored).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("company:books.qbw", File.ReadAllText(Path.Combine(restored, "books.qbw")));
            // The pre-restore zip holds the two files that were in the folder before.
            using (ZipFile backup = ZipFile.Read(before))
                Assert.Equal(new[] { "books.qbw", "stale.qbw" }, backup.Entries.Select(e => e.FileName).OrderBy(n => n));
        }

        [Fact]
        public void BackupAndRestoreRefuseEmptyOrBusyFoldersAndForeignArchivePaths()
        {
            var service = TempFileServices.Load(_root);
            // A folder without files fails AssureAcquisition.
            using (IManagedSaveCollection empty = service.CreateCollectionFrom(Folder("empty"), "*.*", null))
                Assert.Throws<BackupFilesNotFoundException>(() => empty.AssureAcquisition());

            string busy = Folder("busy", "books.qbw");
            // FileShare.None keeps anyone else from opening the file while this handle is held.
            using (File.Open(Path.Combine(busy, "books.qbw"), FileMode.Open, FileAccess.Read, FileShare.None))
            {
                using (IManagedSaveCollection save = service.CreateCollectionFrom(busy, "*.*", null))
                {
                    // CanPerform reports the locked file without throwing, while AssureAcquisition
                    // throws.
                    Assert.False(save.CanPerform);
                    Assert.Throws<BackupFilesAreInUseException>(() => save.AssureAcquisition());
                }
                using (IManagedRestoreCollection restore = service.SaveCollectionTo(busy, "*.*", null))
                    Assert.Throws<RestoreFilesAreInUseException>(() => restore.AssureAcquisition());
            }

            // An entry that would land outside the unpack folder fails the whole unpack.
            using (IManagedTempFile evil = service.CreateWithExtension(".zip"))
            {
                using (var z = new ZipFile())
                {
                    // The ".." in the entry name points above the folder the archive is unpacked
                    // into.
                    z.AddEntry("../outside.txt", "x");
                    z.Save(evil.Path);
                }
                // Unpack throws InvalidDataException for the whole archive.
                Assert.Throws<InvalidDataException>(() => service.Unpack(evil));
            }
            // No outside.txt appears in the service's temp folder.
            Assert.False(File.Exists(Path.Combine(_root, "temp", "PelvaVio", "outside.txt")));
        }
    }
}
