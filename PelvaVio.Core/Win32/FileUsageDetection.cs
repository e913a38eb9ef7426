using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace PelvaVio.Core.Win32
{
	/// <summary>
	/// Tells whether a file is open elsewhere: IsFileInUse tries to open it without sharing;
	/// GetProcessesUsingFiles lists the processes holding it open (read from /proc on Linux; empty
	/// where the system gives no such list).
	/// </summary>
	public static class FileUsageDetection
	{
		/// <summary>True when the file exists and cannot be opened for exclusive read and write.</summary>
		public static bool IsFileInUse(string path)
		{
			if (!File.Exists(path))
				return false;
			try
			{
				using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
					return false;
			}
			catch (IOException)
			{
				return true;
			}
			catch (UnauthorizedAccessException)
			{
				return true;
			}
		}

		/// <summary>The other processes that have one of <paramref name="paths"/> open.</summary>
		public static IList<Process> GetProcessesUsingFiles(IList<string> paths)
		{
			List<Process> result = new List<Process>();
			if (!Directory.Exists("/proc"))
				return result;

			HashSet<string> wanted = new HashSet<string>(StringComparer.Ordinal);
			foreach (string path in paths)
				wanted.Add(Path.GetFullPath(path));

			int self = Process.GetCurrentProcess().Id;
			foreach (string dir in Directory.GetDirectories("/proc"))
			{
				int pid;
				if (!int.TryParse(Path.GetFileName(dir), out pid) || pid == self)
					continue;
				try
				{
					foreach (string fd in Directory.GetFiles(Path.Combine(dir, "fd")))
					{
						string target = ReadLink(fd);
						if (target != null && wanted.Contains(target))
						{
							result.Add(Process.GetProcessById(pid));
							break;
						}
					}
				}
				catch (Exception)
				{
					// a process that ended, or whose descriptors we may not read
				}
			}
			return result;
		}

		private static string ReadLink(string path)
		{
			byte[] buffer = new byte[4096];
			int length = readlink(path, buffer, buffer.Length);
			return length <= 0 ? null : System.Text.Encoding.UTF8.GetString(buffer, 0, length);
		}

		[System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
		private static extern int readlink(string path, byte[] buffer, int size);
	}
}
