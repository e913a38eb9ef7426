using System; 
using System.Windows.Forms;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// Passed when requesting the error report dialog to display.
	/// </summary>
	public class ErrorReportDlgTask : IUITaskContext, IDisposable
	{
		private readonly string _ctxTitle;
		private readonly string _ctxSubTitle;
		private ISupportRequest _request;


		/// <summary>
		/// Create an Error Report Dialog UI task.
		/// </summary>
		/// <param name="owner">The win32 window that is the owner of the dialog.</param>
		/// <param name="request">The support request to enact if support is attempted.</param>
		public ErrorReportDlgTask(IWin32Window owner, ISupportRequest request) :
			base(owner, CommonTasks.ErrorReportDlg)
		{
			_request = request;
			// The titles are read once, when the task is constructed, using the resource culture
			// current at that moment. Changing the culture later does not update this task.
			_ctxTitle = Resources.ErrorReportDlgTitle;
			_ctxSubTitle = Resources.ErrorReportDlgSubTitle;
		}

		/// <summary>
		/// The support request used to initiate contact with BelnoRen.
		/// </summary>
		public ISupportRequest SupportRequest
		{
			get{return _request;}
		}

		public string ContextTitle
		{
			get{return _ctxTitle;}
		}

		public string ContextSubTitle
		{
			get{return _ctxSubTitle;}
		}

		/// <summary>
		/// Completion method.
		/// </summary>
		/// <param name="sender">The object calling or stating that the task has been completed.</param>
		/// <param name="args">Task completed event arguments</param>
		public override void Completed(object sender, TaskCompletedEventArgs args)
		{}

		/// <summary>
		/// Tolerates a null request and repeated calls, and clears the reference afterwards so the
		/// request is disposed at most once.
		/// </summary>
		public void Dispose()
		{
			if(_request != null)
			{
				_request.Dispose();
			}	
			_request = null;
		}
	}
}
