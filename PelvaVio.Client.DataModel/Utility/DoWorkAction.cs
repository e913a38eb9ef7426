using System;
using System.ComponentModel;
using PelvaVio.Client.DataModel.Navigation;

namespace PelvaVio.Client.DataModel.Utility
{
	/// <summary>
	/// Runs a DoWork handler on the local path of a cached file (the path is the handler's
	/// argument, the file node its sender) and keeps the failure instead of throwing it.
	/// </summary>
	public class DoWorkAction
	{
		private readonly FileNode _doc;
		private readonly EventHandler<DoWorkEventArgs> _onExecute;

		public DoWorkAction(FileNode doc, EventHandler<DoWorkEventArgs> onExecute)
		{
			_doc = doc;
			_onExecute = onExecute;
		}

		/// <summary>The failure of the last run: the exception thrown, or an exception the handler gave as its result.</summary>
		public Exception Error { get; private set; }

		public void Run(string path)
		{
			try
			{
				DoWorkEventArgs args = new DoWorkEventArgs(path);
				_onExecute(_doc, args);
				Error = args.Result as Exception;
			}
			catch (Exception ex)
			{
				Error = ex;
			}
		}
	}
}
