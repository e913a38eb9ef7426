/*
 * Wraps a delegate that takes a progress callback as a named import task. The name defaults to the
 * delegate's ToString and is formatted with any extra arguments given. Each run is wrapped in a
 * logging scope, and any failure is logged and rethrown.
 */
using System;

using PelvaVio.Core.Log;

namespace PelvaVio.Client.Import.Interfaces {
	public class GenericImportTask: IImportTask {
		private readonly string _name;
		private readonly Action<Action<int>> _task;

		public GenericImportTask(Action<Action<int>> task, string name = null, params object[] formatArgs) {
			if (name == null)
				name = task.ToString();

			if (formatArgs != null && formatArgs.Length > 0)
				name = string.Format(name, formatArgs);

			_name = name;
			_task = task;
		}

		public string Name {
			get { return _name; }
		}

		public void PerformOperation(Action<int> progress) {
			try {
				using (Logger.Start(Name)) {
					_task(progress);
				}
			} catch (Exception e) {
				Logger.Error("Fatal error in task: " + _name, e);
				throw;
			}
		}

		private static readonly ILog Logger = LogManager.GetLogger();
	}
}
