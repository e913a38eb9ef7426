using System;
using System.ComponentModel;
using System.Diagnostics;

namespace PelvaVio.Client.DataModel.Utility
{
	/// <summary>Opens the file given as the DoWork argument with a shell verb (open, edit, print ...).</summary>
	public class FileDoVerbTask
	{
		private readonly string _verb;

		public FileDoVerbTask(string verb)
		{
			_verb = verb;
		}

		public void Run(object sender, DoWorkEventArgs e)
		{
			ProcessStartInfo info = new ProcessStartInfo((string)e.Argument) { UseShellExecute = true };
			if (!String.IsNullOrEmpty(_verb))
				info.Verb = _verb;
			using (Process.Start(info)) { }
		}
	}
}
