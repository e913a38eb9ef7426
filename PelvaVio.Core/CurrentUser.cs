using System;
using System.Text;

namespace PelvaVio.Core
{
	/// <summary>
	/// Names of system objects (mutexes, semaphores) that are unique to the signed-on user, so each
	/// user of a machine has his own.
	/// </summary>
	public static class CurrentUser
	{
		/// <summary>The semaphore another start releases to ask the running client to exit.</summary>
		public static string WaitForExitSemaphore
		{
			get { return MakeName("PelvaVio.WaitForExit"); }
		}

		/// <summary><paramref name="name"/> qualified with the current user's domain and name.</summary>
		public static string MakeName(string name)
		{
			StringBuilder sb = new StringBuilder(name);
			sb.Append('.').Append(Environment.UserDomainName).Append('.').Append(Environment.UserName);
			// '\' is the namespace separator of kernel object names
			return sb.Replace('\\', '_').ToString();
		}
	}
}
