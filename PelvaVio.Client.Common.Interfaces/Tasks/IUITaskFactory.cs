/*
 * Creates and controls UI tasks by name. Register maps a name to a creation strategy; RunTask
 * returns a bool, while SpawnTask returns nothing. CancelUITask and FocusUITask find a task by
 * name, and Shutdown ends the factory.
 */
using System.Windows.Forms;
using System;
using PelvaVio.Core.Status;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// Bit flags, so values combine: Singleton | ShowProgress is 3.
	/// </summary>
	[Flags]
	public enum UITaskCreationFlags
	{
		None = 0x00,
		Singleton = 0x01,
		ShowProgress = 0x02
	}

	public interface IUITaskFactory
	{
		bool RunTask(IUITaskContext context);

		bool RunTask(IUITaskContext context, TaskCompletedEventHandler onComplete);

		void SpawnTask(IUITaskContext context, TaskCompletedEventHandler onComplete);

		void SpawnTask(IUITaskContext context);

		bool CancelUITask(string name);

		void FocusUITask(string name);

		void DispatchToTask(IUITaskContext context);

		void Register(string name, UITaskCreationStrategy creator);

		void Shutdown();
	}
}
