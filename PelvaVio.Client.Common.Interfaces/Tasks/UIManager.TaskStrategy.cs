namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public abstract partial class UIManager<CTX> where CTX : IUITaskContext
	{
		/// <summary>
		/// One dialog per task type: the task runs as a singleton, so a second request is dispatched
		/// to the running one (republished on the event topic when there is one).
		/// </summary>
		private partial class TaskStrategy
		{
			public TaskStrategy(IViewController dialogCtx, string eventTopic)
				: base(typeof(CTX), UITaskCreationFlags.Singleton,
					context => new TaskLogic((CTX)context, dialogCtx, eventTopic))
			{
			}
		}
	}
}
