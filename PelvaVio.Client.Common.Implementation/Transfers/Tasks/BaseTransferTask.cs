/*
 * Runs a transfer on a thread-pool thread and reports its life cycle to an IStatusComplete. It
 * reports progress 0, then the values from PerformTask, then 100, then success. Cancellation and
 * errors are mapped to their own completion reports.
 */
using System;
using System.Threading;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers.Tasks
{
	public abstract class BaseTransferTask : IDisposable
	{
		protected abstract void PerformTask(Action<int> progress);

		/// <summary>
		/// A null state falls back to NullStatus, so Download always has a sink.
		/// </summary>
		public virtual void Execute(IStatusComplete status) => ThreadPool.QueueUserWorkItem(
			state => Download(state as IStatusComplete ?? new NullStatus()), status);

		public virtual void Dispose() { }

		private void Download(IStatusComplete status)
		{
			try
			{
				status.ReportProgress(new ProgressDetail(0, 100, 0));
				PerformTask(i => status.ReportProgress(new ProgressDetail(0, 100, i)));
				status.ReportProgress(new ProgressDetail(0, 100, 100));
				status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
				Success();
			}
			catch (OperationCanceledException)
			{
				status.ReportComplete(new CompleteDetail(CompleteStatus.Cancelled));
			}
			catch (Exception ex)
			{
				status.ReportError(new ErrorDetail(ex));
				status.ReportComplete(new CompleteDetail(ex));
			}
			finally
			{
				// Dispose runs on every outcome, so an instance serves a single run. Success is
				// reached only after the success report.
				Dispose();
			}
		}

		protected virtual void Success()
		{
		}
	}
}
