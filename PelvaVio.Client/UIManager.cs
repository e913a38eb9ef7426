/*
 * Registers one Notifier UI task with the task factory when the service starts. Every request for
 * that task gets the same static instance, and starting it opens a hidden Notifier form.
 */
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.Services;

using System.Windows.Forms;

namespace PelvaVio
{
	[Singleton(ServiceLocation.Client, ServiceConfiguration.Startup)]
	class UIManager
	{
		static Task _task;

		public static void Complete()
		{
			// Needs the constructor to have created _task first.
			_task.Finish();
		}

		public static Form CreateDialog(IUITaskContext context)
		{
			return new Notifier();
		}

		IUITask Create(IUITaskContext context)
		{
			return _task;
		}

		UIManager()
		{
			_task = new Task();
			ServiceManager.Instance.Get<IUITaskFactory>().Register(
				CommonTasks.Notifier,
				new UITaskCreationStrategy(
					UITaskCreationFlags.ShowProgress,
					new TaskCreationDelegate(Create)));
		}

		class Task : IUITask
		{
			public Task()
				: base("Notifier", null, null)
			{
			}

			public void Finish()
			{
				Complete(true);
			}

			public override bool Cancel()
			{
				return true;
			}

			public override void Focus()
			{
			}

			protected override void Dispose(bool disposing)
			{
			}

			protected override void StartTask()
			{
				// Starting the task only opens the form; the task stays open until Finish calls
				// Complete(true).
				Notifier dlg = new Notifier();
				dlg.Visible = false;
				dlg.Show();
			}
		}
	}
}
