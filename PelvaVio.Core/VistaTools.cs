using System;
using System.Diagnostics;
using System.Security.Principal;

namespace PelvaVio.Core
{
	/// <summary>
	/// Windows Vista (user account control) checks for starting programs that need administrator
	/// rights.
	/// </summary>
	public static class VistaTools
	{
		/// <summary>True on Windows Vista or later (NT 6.0+).</summary>
		public static bool IsVista()
		{
			OperatingSystem os = Environment.OSVersion;
			return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
		}

		/// <summary>True when the current user is in the administrators group.</summary>
		public static bool IsAdministrator()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// On Vista, when the user is not an administrator, starts the program elevated (the "runas"
		/// verb; the user may decline: Win32Exception 1223).
		/// </summary>
		public static void SetStartParameter(ProcessStartInfo info)
		{
			if (IsVista() && !IsAdministrator())
			{
				info.UseShellExecute = true;
				info.Verb = "runas";
			}
		}
	}
}
