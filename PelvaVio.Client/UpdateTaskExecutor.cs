using System;

using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio
{
	/// <summary>
	/// Runs an update task (IUpdater.ExecuteUpdate) and reports its completion to the status,
	/// which the task itself does not do.
	/// </summary>
	public class UpdateTaskExecutor
	{
		private readonly ExecuteTaskDelegate _task;

		public UpdateTaskExecutor(ExecuteTaskDelegate task)
		{
			_task = task;
		}

		public void Execute(IStatusComplete status)
		{
			try
			{
				_task(status);
			}
			catch (Exception e)
			{
				status.ReportComplete(new CompleteDetail(e));
				return;
			}
			status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
		}
	}
}
