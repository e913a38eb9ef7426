/*
 * Entry logic of the updater process: Run logs the command line and hands the arguments to
 * Execute, which picks PerformUpdate, RunTempUpdater or RestoreUpdate from the first argument. Any
 * exception escaping that choice is logged and swallowed, so Run always returns normally.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using PelvaVio.Client.Updater.References;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.Updater
{
	static partial class Program
	{
		private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// AllocConsole gives the restore command a console window for its Console output and its
        /// final key wait.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();

		[STAThread]
		internal static void Run(string[] args)
		{
			try
			{
				Logger.DebugFormat("Entering Program.Main: {0}", Environment.CommandLine);
			    Execute(args);
			}
			catch (Exception er)
			{
				Logger.Error("Program.Main failed {0}", er);
			}
		}

		private static void Execute(string[] args)
		{
			Logger.Debug("Entering MainForm.MainForm_Shown");
			Logger.DebugFormat("Argument count = {0}", args.Length);

            // With no arguments nothing runs; the args[0] read below relies on this check.
            if (args.Length == 0)
            {
                Logger.Debug("No arguments, exiting");
                return;
            }

            int argIndex;
			for (argIndex = 0; argIndex < args.Length; argIndex++)
			{
                // Every double-quote character is removed from each argument in place, so the
                // paths handed on by RunTempUpdater and RestoreUpdate arrive without quotes.
                args[argIndex] = args[argIndex].Replace("\"", "");
				Logger.DebugFormat("Argument {0}:{1}", argIndex, args[argIndex]);
			}

			// ToLower makes the command name case-insensitive; an unknown command only logs a
			// warning.
			switch (args[0].ToLower())
			{
				case "update":
                    Logger.Debug("Found update option");
					// Exactly three arguments are needed; with any other count this case does
					// nothing and logs nothing more.
					if (args.Length == 3)
					{
						Logger.Debug("Starting update...");
						new PerformUpdate(args[1], args[2]).Execute();
					}
					break;
				case "launch":
					Logger.Debug("Found launch option");
					// The order is base directory, then update directory; RunTempUpdater
					// relaunches a temp copy of this program with the update command in that same
					// order.
					if (args.Length == 3)
					{
						Logger.Debug("Starting launch...");
						new RunTempUpdater(args[1], args[2]).Execute();
					}
					break;
				case "restore":
                    // With a directory argument the newest backup is copied into it; with none,
                    // RestoreUpdate copies the updater to a temp folder and restarts it as restore
                    // "<base>", which lands in the first branch.
                    if (args.Length == 2)
                    {
                        AllocConsole();
                        new RestoreUpdate(args[1]).Execute();
                    }
                    else
                    {
                        AllocConsole();
                        new RestoreUpdate().Execute();
                    }
					break;
				default:
					Logger.Warn("Invalid command line, not perfoming any action");
					break;
			}
		}

	}
}
