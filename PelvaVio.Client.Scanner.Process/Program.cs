/*
 * Runs one scan job and reports its progress on standard output, one line per message in the form
 * type, tab, progress, tab, message. Main hands the arguments to ScanProcess and turns any
 * exception into an ERROR line and exit code -1; success gives exit code 0. Output is the single
 * reporting path: it counts errors, writes the console line and mirrors it to the log. The flags
 * /noescape and /wait change escaping and add a pause before exit.
 */
using System;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Scanner.Process
{
    /// <summary>
    /// The member name is written as the first column of each output line, for example "FILE".
    /// </summary>
    public enum MessageType
    {
        ERROR,
        STATUS,
        DEBUG,
        FILE
    }

    internal class Program
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Counts ERROR lines written so far; Main reads it so it does not print a second error for
        /// a failure that was already reported.
        /// </summary>
        private static int _errorCount;
        private static bool __escapeOutput = true;

        [STAThread]
        private static int Main(string[] args)
        {
            if (IsDefined("/noescape", args))
                __escapeOutput = false;

            using (Logger.Start("Scanner.Process"))
            {
                try
                {
                    var process = new ScanProcess();
                    process.Run(args);
                    Environment.ExitCode = 0;
                }
                catch (Exception ex)
                {
                    Logger.Fatal(ex);
                    // Progress 100 is written with this fallback error line.
                    if (_errorCount == 0)
                        Output(MessageType.ERROR, 100, ex.Message);
                    Environment.ExitCode = -1;
                }
            }

            if (IsDefined("/wait", args))
            {
                Console.WriteLine();
                Console.WriteLine("Press [Enter] to continue...");
                Console.ReadLine();
            }

            return Environment.ExitCode;
        }

        /// <summary>
        /// Matches exactly and case-sensitively against every argument, args[0] included, which
        /// ScanProcess reads as the request file path.
        /// </summary>
        private static bool IsDefined(string option, string[] args)
        {
            var result = false;
            foreach (string a in args)
                result |= (a == option);
            return result;
        }

        public static void Output(MessageType type, int progress, string message)
        {
            if (type == MessageType.ERROR)
                System.Threading.Interlocked.Increment(ref _errorCount);

            try
            {
                // Percent-encoding turns tabs and line breaks into text, for example "a\tb"
                // becomes "a%09b", so a message cannot split its line or add columns.
                if (__escapeOutput)
                    message = Uri.EscapeDataString(message);
                Console.WriteLine("{0}\t{1}\t{2}", type, progress, message);
            }
            catch
            {
                // if the standard output is redirected to a filestream whose file has been deleted
                // the Console already fails fatally without even throwing an exception....
                // but lets log it regardless
            }

            try
            {
                // The log receives the message after escaping, when escaping is on.
                if (type == MessageType.DEBUG)
                    Logger.DebugFormat("{0}\t{1}", progress, message);
                else if (type == MessageType.ERROR)
                    Logger.ErrorFormat("{0}\t{1}", progress, message);
                else Logger.InfoFormat("{0}\t{1}", progress, message);
            }
            catch
            {
                // ignore whatever may have went boom when outputting a message...
            }
        }
    }
}
