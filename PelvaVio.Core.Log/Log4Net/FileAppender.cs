/*
 * Writes log4net events to files named from a configured pattern, and moves to a new file once the
 * open one reaches a size limit. Each file is written under a .tmp extension. When it is closed,
 * it is renamed to the configured extension or gzip-compressed. Activation first commits leftover
 * .tmp files that match the pattern in the same way. Opening a file takes the lowest free index,
 * after pruning the oldest matching files when a backup count is set. Appends, writer preparation
 * and reset all lock the appender, so rolling and writing don't interleave across threads.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Globalization;
using System.Collections.Generic;

using log4net;
using log4net.Core;
using log4net.Util;
using log4net.Layout;
using log4net.Appender;
using System.Text.RegularExpressions;
using System.IO.Compression;

namespace PelvaVio.Core.Log.Log4Net {
    /// <summary>
    /// Settings arrive as strings through FileName, MaximumFileSize, MaxSizeRollBackups and
    /// CompressFiles; ActivateOptions throws if FileName was never set.
    /// </summary>
    class FileAppender : TextWriterAppender {
        readonly int _processId;
        readonly string _hostName;
        readonly string _processName;

        /// <summary>
        /// Size in bytes at which the open file is rolled; the default is 1,048,576.
        /// </summary>
        long _maxFileSize = 1024 * 1024;
        /// <summary>
        /// Only a value above zero turns on pruning of old files.
        /// </summary>
        int _maxSizeRollBackups = -1;
        /// <summary>
        /// When true, closed files are gzip-compressed instead of renamed.
        /// </summary>
        bool _compressFiles;
        /// <summary>
        /// Composite format string produced by the FileName setter.
        /// </summary>
        string _fileName;

        /// <summary>
        /// Path of the .tmp file being written, or null when none is recorded.
        /// </summary>
        string _currentFile;
        /// <summary>
        /// Stream under the current writer; its Position drives size rolling.
        /// </summary>
        Stream _currentIo;

        /// <summary>
        /// Lazily builds the default log folder under the user's application-data directory; its
        /// string form fills format argument 5.
        /// </summary>
        class LogDir {
            public LogDir() {
            }

            string _dir;

            public static readonly LogDir Instance = new LogDir();

            public override string ToString() {
                return _dir ?? (_dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"BelnoRen\Log\"));
            }
        }

        /// <summary>
        /// Captures the host name, process id and process name once. A failure falls back to
        /// placeholder values, so file naming still works. The regex strips non-word characters
        /// from the process name.
        /// </summary>
        public FileAppender() {
            try {
                _hostName = Environment.MachineName.ToUpper();

            } catch {
                _hostName = "UNKNOWN";
            }

            try {
                var proc = Process.GetCurrentProcess();

                _processId = proc.Id;
                _processName = proc.ProcessName;
                _processName = Regex.Replace(_processName, @"[^\w]*", "");
            } catch {
                _processId = 0;
                _processName = "Unknown";
            }
        }

        /// <summary>
        /// Turns named placeholders into string.Format indexes, e.g.
        /// "{LOGDIR}{PROCESSNAME}_{PID}.log" becomes "{5}{1}_{2}.log". {PROCESSNAME} is replaced
        /// before {PROCESS}, otherwise it would become "{1NAME}". Format specifiers survive, as in
        /// {DATETIME:yyyyMMdd} becoming {3:yyyyMMdd}.
        /// </summary>
        public string FileName {
            get { return _fileName; }
            set {
                _fileName = value;
                _fileName = _fileName.Replace("{HOSTNAME", "{0");
                _fileName = _fileName.Replace("{PROCESSNAME", "{1");
                _fileName = _fileName.Replace("{PROCESS", "{1");
                _fileName = _fileName.Replace("{PID", "{2");
                _fileName = _fileName.Replace("{DATETIME", "{3");
                _fileName = _fileName.Replace("{INDEX", "{4");
                _fileName = _fileName.Replace("{LOGDIR", "{5");
            }
        }

        string MakeFileName(string format, int index) {
            return MakeFileName(format, (object)_processId, (object)DateTime.Now, (object)index);
        }

        /// <summary>
        /// Fills host (0), process name (1), pid (2), time (3), index (4) and log dir (5). Relative
        /// results are resolved against the application base directory. Passing "*" for pid, time
        /// and index yields a wildcard pattern for directory searches.
        /// </summary>
        string MakeFileName(string format, object processId, object now, object index) {
            var result = string.Format(format, _hostName, _processName, processId, now, index, LogDir.Instance);

            if (!Path.IsPathRooted(result)) {
                result = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, result);
            }

            return result;
        }

        /// <summary>
        /// Parsed by log4net's OptionConverter, so suffixes such as KB or MB are accepted; an
        /// unparsable value keeps the current size.
        /// </summary>
        public string MaximumFileSize {
            get { return _maxFileSize.ToString(NumberFormatInfo.InvariantInfo); }
            set { _maxFileSize = OptionConverter.ToFileSize(value, _maxFileSize); }
        }

        public string MaxSizeRollBackups {
            get { return _maxSizeRollBackups.ToString(NumberFormatInfo.InvariantInfo); }
            // Null or empty resets to -1; any other non-integer makes int.Parse throw.
            set { _maxSizeRollBackups = String.IsNullOrEmpty(value) ? -1 : int.Parse(value); }
        }

        public string CompressFiles {
            get { return _compressFiles.ToString().ToLower(); }
            // Only a case-insensitive "true" enables compression; anything else disables it.
            set { _compressFiles = StringComparer.OrdinalIgnoreCase.Equals(value, "true"); }
        }

        /// <summary>
        /// Commits .tmp files left from earlier runs before base activation runs.
        /// </summary>
        public override void ActivateOptions() {
            if (_fileName == null) {
                throw new ArgumentException("The value for file was not provided.");
            }

            CommitPendingFiles();
            base.ActivateOptions();
        }

        /// <summary>
        /// Closes and commits the current file under the lock, then lets the base class reset its
        /// own state.
        /// </summary>
        protected override void Reset() {
            lock (this) {
                CloseFile(false);
            }

            base.Reset();
        }

        /// <summary>
        /// Called by the base when it needs a writer; opens a file at the lowest free index and
        /// writes the header.
        /// </summary>
        protected override void PrepareWriter() {
            lock (this) {
                SetWriter(OpenFile(false));
            }
        }

        /// <summary>
        /// The size is checked before the event is written, so a file can end above the limit by up
        /// to one event.
        /// </summary>
        protected override void Append(LoggingEvent loggingEvent) {
            lock (this) {
                ApplyRolling();
                base.Append(loggingEvent);
            }
        }

        /// <summary>
        /// One check covers the whole batch, so a batch can push a file well past the limit.
        /// </summary>
        protected override void Append(LoggingEvent[] loggingEvents) {
            lock (this) {
                ApplyRolling();
                base.Append(loggingEvents);
            }
        }

        /// <summary>
        /// Turns the pattern into a file-name wildcard, e.g. "{5}app_{2}.log" becomes "app_*.log"
        /// and then "app_*.tmp". Each matching .tmp file in the target directory is then committed;
        /// one that can't be moved stays in place.
        /// </summary>
        void CommitPendingFiles() {
            try {
                string filePattern = MakeFileName(_fileName, "*", "*", "*");

                int lastSep = filePattern.LastIndexOfAny(new[] { '/', '\\' });

                if (lastSep >= 0) {
                    filePattern = filePattern.Substring(lastSep + 1);
                }

                // The directory comes from the concrete name for index 0 and the current time.
                string dir = Path.GetDirectoryName(MakeFileName(_fileName, 0));

                if (Directory.Exists(dir)) {
                    foreach (string tempFile in Directory.GetFiles(dir, Path.ChangeExtension(filePattern, ".tmp"))) {
                        // Gives the .tmp file the configured extension, e.g. app_1.tmp becomes
                        // app_1.log.
                        string destFile = Path.ChangeExtension(tempFile, Path.GetExtension(_fileName));
                        try {
                            MoveFile(tempFile, destFile, false);
                        } catch (IOException) {

                        }
                    }
                }
            } catch (Exception ex) {
                Trace.TraceError(ex.ToString());
            }
        }

        /// <summary>
        /// overflow is true when rolling on size; CloseFile then runs compression of the old file
        /// asynchronously.
        /// </summary>
        TextWriter OpenFile(bool overflow) {
            try {
                CloseFile(overflow);
            } catch (Exception e) {
                Trace.TraceError(e.ToString());
            }

            try {
                if (_maxSizeRollBackups > 0) {
                    // Pruning happens before the new file is created, so the new file isn't
                    // counted.
                    RollBackups(_maxSizeRollBackups, _fileName);
                }
            } catch (Exception e) {
                Trace.TraceError(e.ToString());
            }

            try {
                int index = -1;
                string filePath = null;
                string lastPath = null;

                var extension = Path.GetExtension(_fileName);
                // The extension is stripped so the final, .gz and .tmp names can all be tried from
                // one base.
                var filePattern = _fileName.Substring(0, _fileName.Length - extension.Length);
                // Counts failed creation attempts and skips that repeat the previous name; other
                // indexes skipped because a file exists do not use it up.
                var loopsLeft = 100; // don't get into an endless loop here

                _currentIo = null;

                // Tries index 0, 1, 2 and so on until the final, compressed and .tmp names are all
                // free. CreateNew fails if another process just took the .tmp name. The recheck
                // after opening catches a process that committed the final file meanwhile. Both
                // cases move on to the next index.
                while (_currentIo == null) {
                    filePath = MakeFileName(filePattern, ++index);
                    _currentFile = (filePath + ".tmp");

                    if (!File.Exists(filePath + extension) && !File.Exists(filePath + extension + ".gz") && !File.Exists(_currentFile)) {
                        try {
                            Directory.CreateDirectory(Path.GetDirectoryName(_currentFile));
                            _currentIo = File.Open(_currentFile, FileMode.CreateNew, FileAccess.Write, FileShare.Read);

                            if (File.Exists(filePath + extension)) {
                                _currentIo.Dispose();
                                _currentIo = null;
                                File.Delete(_currentFile);
                                throw new IOException();
                            }
                        } catch (IOException) {
                            if (loopsLeft-- <= 0) {
                                throw;
                            }
                        }
                    } else if (filePath == lastPath && loopsLeft-- <= 0) {
                        throw new IOException("No unused log file name.");
                    }
                    lastPath = filePath;
                }

                // AutoFlush keeps the stream Position current for the size check, and
                // FileShare.Read lets others read the file while it is open.
                var writer = new StreamWriter(_currentIo, Encoding.Default) {
                    AutoFlush = true,
                };

                return writer;
            } catch (Exception e) {
                Trace.TraceError(e.ToString());
                return TextWriter.Null;
            }
        }

        /// <summary>
        /// Counts final and .gz files that match the wildcard and deletes the oldest by last write
        /// time until maxSizeRollBackups remain. For example, with 3 allowed and 5 present, the 2
        /// oldest go. .tmp files aren't counted. A file whose delete fails with IOException still
        /// leaves the count.
        /// </summary>
        void RollBackups(int maxSizeRollBackups, string fileName) {
            string pattern = MakeFileName(fileName, "*", "*", "*");
            string dir = Path.GetDirectoryName(pattern);

            if (!Directory.Exists(dir)) {
                return;
            }

            var directoryInfo = new DirectoryInfo(dir);

            pattern = Path.GetFileName(pattern);

            var files = new List<FileInfo>(directoryInfo.GetFiles(pattern, SearchOption.TopDirectoryOnly));
            files.AddRange(directoryInfo.GetFiles(pattern + ".gz", SearchOption.TopDirectoryOnly));

            if (files.Count > maxSizeRollBackups) {
                files.Sort((a, b) => a.LastWriteTime.CompareTo(b.LastWriteTime));

                while (files.Count > maxSizeRollBackups) {
                    var file = files[0];
                    files.RemoveAt(0);
                    try { file.Delete(); } catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// Writes the footer, closes the stream and commits the .tmp file. Both fields are cleared
        /// in finally blocks, so a failure leaves nothing recorded as open.
        /// </summary>
        void CloseFile(bool overflow) {
            try {
                try {
                    if (_currentIo != null) {
                        WriteFooterAndCloseWriter();
                        _currentIo.Dispose();
                    }
                } catch (Exception e) {
                    Trace.TraceError(e.ToString());
                }
            } finally {
                _currentIo = null;
            }

            try {
                try {
                    if (_currentFile != null) {
                        // e.g. C:\logs\app_0.tmp becomes C:\logs\app_0.log.
                        string destFile = Path.ChangeExtension(_currentFile, Path.GetExtension(_fileName));

                        MoveFile(_currentFile, destFile, overflow);
                    }
                } catch (Exception e) {
                    Trace.TraceError(e.ToString());
                }
            } finally {
                _currentFile = null;
            }
        }

        /// <summary>
        /// Rolling errors are traced, and writing continues into the current file.
        /// </summary>
        void ApplyRolling() {
            try {
                Stream ds = _currentIo;

                if (ds != null && ds.Position >= _maxFileSize) {
                    SetWriter(OpenFile(true));
                }
            } catch (Exception e) {
                Trace.TraceError(e.ToString());
            }
        }

        /// <summary>
        /// Wraps the writer so write errors go to the appender's ErrorHandler, then writes the
        /// layout header at the top of the new file.
        /// </summary>
        void SetWriter(TextWriter twtr) {
            QuietWriter = new QuietTextWriter(twtr, ErrorHandler);
            WriteHeader();
        }

        delegate void DeferMoveFile(string source, string dest, bool deferred);

        /// <summary>
        /// Renames the file, or with compression writes dest + ".gz" and deletes the source.
        /// Deferred compression runs asynchronously through the delegate's BeginInvoke, so rolling
        /// doesn't wait on gzip.
        /// </summary>
        void MoveFile(string source, string dest, bool deferred) {
            // Paths are equal when the configured name itself ends in .tmp; nothing is moved then.
            if (source == dest) {
                return;
            }

            if (!_compressFiles) {
                // A rename that fails, e.g. because the destination exists, is ignored and the
                // .tmp stays in place.
                try { File.Move(source, dest); } catch (IOException) { }
                return;
            }

            if (deferred) {
                var deferred2 = new DeferMoveFile(MoveFile);
                deferred2.BeginInvoke(source, dest, false, null, null);
                return;
            }

            try {
                using (Stream srcStream = File.Open(source, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    // Create compresesd file
                    using (Stream gzStream = new GZipStream(File.Open(dest + ".gz", FileMode.Create, FileAccess.Write, FileShare.None), CompressionMode.Compress)) {
                        // Compress
                        int read = 0;
                        var buffer = new byte[32767];
                        while ((read = srcStream.Read(buffer, 0, buffer.Length)) != 0) {
                            gzStream.Write(buffer, 0, read);
                        }
                        gzStream.Flush();
                    }
                }

                // The source is deleted only after compression completes; any failure keeps it and
                // is swallowed.
                File.Delete(source);

            } catch {

            }
        }
    }
}
