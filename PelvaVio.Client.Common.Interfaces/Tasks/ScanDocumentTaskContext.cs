/*
 * Context for a ScanToPDF task. It holds the target queue, display and automatic titles and
 * descriptions, caller data and files to edit, and hands saving back to the delegate given at
 * construction.
 */
using System.Windows.Forms;

using PelvaVio.Core.Threading;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class ScanDocumentTaskContext : IUITaskContext
	{
		public delegate void SaveFileDelegate(ScanDocumentTaskContext task, string filename);

		private QueueName _queue;
		private readonly SaveFileDelegate _saveDocument;

		public ScanDocumentTaskContext(IWin32Window owner, QueueName queue, SaveFileDelegate saveDocument)
			: base(owner, CommonTasks.ScanToPDF)
		{
			_queue = queue;
			_saveDocument = saveDocument;
			// Starts empty rather than null, so readers can enumerate it without a check.
			EditFiles = new string[0];
		}

		public QueueName Queue
		{
			get { return _queue; }
		}

		public string DisplayTitle { get; set; }
		public string DisplayDescription { get; set; }

		public string AutoTitle { get; set; }
		public string AutoDescription { get; set; }

		public string Name { get; set; }
		public string Description { get; set; }

		public object UserData { get; set; }

		public string[] EditFiles { get; set; }

		public void SaveDocument(string filename)
		{
			_saveDocument(this, filename);
		}
	}
}
