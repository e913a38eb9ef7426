// Stand-in for the CSharpTest.Net library, written for this project: runs a program and reports
// its output line by line.
using System;
using System.Diagnostics;
using System.Text;

namespace CSharpTest.Net.Processes
{
    public class ProcessOutputEventArgs : EventArgs
    {
        public ProcessOutputEventArgs(string data, bool error)
        {
            Data = data;
            Error = error;
        }

        /// <summary>One line of the output.</summary>
        public string Data { get; private set; }

        /// <summary>True for a line of the error output.</summary>
        public bool Error { get; private set; }
    }

    public class ProcessRunner : IDisposable
    {
        private readonly string _executable;
        private readonly string[] _arguments;

        public ProcessRunner(string executable, params string[] arguments)
        {
            _executable = executable;
            _arguments = arguments ?? new string[0];
            WorkingDirectory = Environment.CurrentDirectory;
        }

        public string WorkingDirectory { get; set; }

        /// <summary>Raised for each line the program writes (either output).</summary>
        public event EventHandler<ProcessOutputEventArgs> OutputReceived;

        /// <summary>Runs the program to its end; returns its exit code.</summary>
        public int Run()
        {
            ProcessStartInfo info = new ProcessStartInfo(_executable, JoinArguments(_arguments))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = WorkingDirectory,
            };
            using (Process process = new Process { StartInfo = info })
            {
                process.OutputDataReceived += (s, e) => Report(e.Data, false);
                process.ErrorDataReceived += (s, e) => Report(e.Data, true);
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private void Report(string data, bool error)
        {
            EventHandler<ProcessOutputEventArgs> handler = OutputReceived;
            if (data != null && handler != null)
                handler(this, new ProcessOutputEventArgs(data, error));
        }

        /// <summary>The arguments quoted as the C runtime parses them.</summary>
        private static string JoinArguments(string[] arguments)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string arg in arguments)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                {
                    sb.Append(arg);
                    continue;
                }
                sb.Append('"');
                int slashes = 0;
                foreach (char c in arg)
                {
                    if (c == '\\') { slashes++; continue; }
                    sb.Append('\\', c == '"' ? slashes * 2 + 1 : slashes);
                    slashes = 0;
                    sb.Append(c);
                }
                sb.Append('\\', slashes * 2).Append('"');
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return _executable + " " + JoinArguments(_arguments);
        }

        public void Dispose()
        {
        }
    }
}
