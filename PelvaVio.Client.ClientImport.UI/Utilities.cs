using System;
using System.Windows.Forms;

namespace PelvaVio.Client.ClientImport.UI
{
	internal static class Utilities
	{
		/// <summary>
		/// The top-level window with this title, or IntPtr.Zero. Where user32 is missing (Mono on
		/// Linux) the windows of this process are searched, which is where the client's own wizards
		/// run.
		/// </summary>
		public static IntPtr FindWindow(string windowName)
		{
			try
			{
				return Win32.FindWindow(windowName);
			}
			catch (Exception e)
			{
				if (!(e is DllNotFoundException) && !(e is EntryPointNotFoundException))
					throw;
			}

			foreach (Form form in Application.OpenForms)
			{
				if (form.Text == windowName && form.IsHandleCreated)
					return form.Handle;
			}
			return IntPtr.Zero;
		}
	}
}
