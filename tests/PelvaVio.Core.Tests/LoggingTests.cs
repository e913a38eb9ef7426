/*
 * Checks logging end to end by writing ERROR and WARN entries through a shared logger, then
 * reading back every log file whose name carries this process's id. Each test tags its messages
 * with a fresh Guid marker, so its counts stay specific to it even though all tests in the process
 * append to the same files. The assertions rely on the logger storing an "InstanceGuid" entry in
 * each logged exception's Data and writing the full exception dump only the first time that Guid
 * is seen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PelvaVio.Core.Log;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// Logging through LogManager with the embedded default configuration: the project's own
    /// FileAppender writes one file per process under %APPDATA%\BelnoRen\Log (on Linux this path
    /// needs MONO_IOMAP=all).
    /// </summary>
    public class LoggingTests
    {
        /// <summary>
        /// The CSV assertion below expects this class's full name in the type column, so the logger
        /// obtained here must report LoggingTests as its type.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// The text of this process's log file(s); the open file still has its ".tmp" name.
        /// </summary>
        private static string LogText()
        {
            // Builds the folder the default configuration writes to; the assert makes the test
            // fail with the path named, instead of quietly returning empty text.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BelnoRen", "Log");
            Assert.True(Directory.Exists(dir), "no log folder " + dir);
            // The underscores on both sides keep process 12 from matching a file of process 123 or
            // 312, since "_12_" occurs in neither name.
            string pid = "_" + Process.GetCurrentProcess().Id + "_";
            string text = string.Empty;
            foreach (string file in Directory.GetFiles(dir).Where(f => Path.GetFileName(f).Contains(pid)))
            {
                // Sharing ReadWrite and Delete lets this reader open the live ".tmp" file while
                // the appender still holds it open for writing; a narrower share mode would
                // conflict with the appender's handle.
                using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                    text += reader.ReadToEnd();
            }
            return text;
        }

        private static Exception Thrown(string message, Exception inner = null)
        {
            // Throwing and catching gives the exception a real stack trace, as an exception logged
            // by program code would have.
            try { throw new InvalidOperationException(message, inner); }
            catch (Exception e) { return e; }
        }

        private static int Count(string text, string what)
        {
            // Escaping makes the needle match literally, so the dots and parentheses in
            // "System.InvalidOperationException" or "ExceptionGuid(...)" are not read as regex
            // syntax.
            return Regex.Matches(text, Regex.Escape(what)).Count;
        }

        [Fact]
        public void ErrorIsWrittenToTheLogFileAndTheExceptionDumpedOnce()
        {
            string marker = Guid.NewGuid().ToString("N");
            Exception error = Thrown("failure " + marker);

            Logger.Error("first report " + marker, error);
            Logger.Error("second report " + marker, error);

            // Read after logging because the logger is what adds this entry; null would mean the
            // exception was never tagged.
            string guid = error.Data["InstanceGuid"] as string;
            Assert.NotNull(guid);
            string text = LogText();
            // CSV line: date,thread,level,type,stack,message
            Assert.Matches(@"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3},\d+,ERROR," + Regex.Escape(typeof(LoggingTests).FullName) + ",[^,]*,first report " + marker, text);
            Assert.Contains("second report " + marker, text);
            // Full dump (banner, exception text, its Guid) once; the second report names the Guid only.
            Assert.Equal(1, Count(text, "System.InvalidOperationException: failure " + marker));
            Assert.Equal(1, Count(text, "Exception Guid: " + guid));
            Assert.Equal(1, Count(text, "ExceptionGuid(" + guid + ")"));
        }

        [Fact]
        public void WrapperOfALoggedExceptionIsDumpedUnderTheInnerGuid()
        {
            string marker = Guid.NewGuid().ToString("N");
            Exception inner = Thrown("inner " + marker);
            Logger.Error(inner);
            string guid = (string)inner.Data["InstanceGuid"];

            Exception outer = Thrown("outer " + marker, inner);
            Logger.Error(outer);

            string text = LogText();
            Assert.Contains("System.InvalidOperationException: outer " + marker, text);
            // One "Exception Guid" line comes from logging the inner exception itself; the second
            // comes from the outer exception's dump, which names the inner's Guid again.
            Assert.Equal(2, Count(text, "Exception Guid: " + guid));
        }

        [Fact]
        public void FormatArgumentsAreRenderedAndABadFormatIsLoggedNotThrown()
        {
            string marker = Guid.NewGuid().ToString("N");
            Exception error = Thrown("formatted " + marker);

            Logger.WarnFormat("value {0} of {1}: {2}", 1.5, marker, error);
            // Two placeholders with only one argument make string.Format throw; the logger must
            // catch that and write an error line naming the template and arguments, not let it
            // reach the caller.
            Logger.WarnFormat("bad {0} {1} " + marker, "only one");

            string text = LogText();
            // Invariant culture, and the exception argument is dumped with its Guid.
            Assert.Contains("value 1.5 of " + marker + ": " + "#########################", text);
            Assert.Contains("Exception Guid: " + error.Data["InstanceGuid"], text);
            Assert.Contains("Error formatting string 'bad {0} {1} " + marker + "' with arguments ('only one') error = ", text);
        }
    }
}
