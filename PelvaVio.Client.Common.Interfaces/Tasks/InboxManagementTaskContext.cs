/*
 * Task context for the inbox manager. It captures the browser root at construction and tracks a
 * selected folder below it.
 */
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class InboxManagementTaskContext : IUITaskContext
	{
		private BrowserInfo _browser;
		private BrowserInfo _selection;

		public InboxManagementTaskContext(IWin32Window owner)
			: base(owner, CommonTasks.InboxManager)
		{
			// Selection starts at the root, so it is never null.
			_selection = _browser = BrowserInfo.Get();
		}

		public QueueName Queue
		{

			// Each read returns a new ImmediateQueue.
			get { return new ImmediateQueue(); }
		}

		public QueueName SilentQueue
		{
			get { return Queue.MakeSilent(); }
		}

		public BrowserInfo BrowserInfo
		{

			get { return _browser; }
		}

		public BrowserInfo Selection
		{

			get { return _selection; }
			// Setting null falls back to the root instead of storing null.
			set { _selection = value != null ? value : _browser; }
		}

		public void SetFolderPath(string folder)
		{
			if (string.IsNullOrEmpty(folder))
			{
				_selection = _browser;
				return;
			}
			// Splits on both slash kinds, so "A/B" and "A\B" give the same two parts.
			string[] parsedFolder = folder.Split('/', '\\');
			int count = parsedFolder.Length;
			// A single part, such as "A", leaves Selection unchanged; "A/B" gives two parts and
			// calls Traverse.
			if (count > 1)
			{
				Selection = _browser.Traverse(parsedFolder);
			}
		}
	}
}
