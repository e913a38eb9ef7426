/*
 * Named unit of import work that reports progress through an integer callback.
 */
using System;

namespace PelvaVio.Client.Import.Interfaces {
	public interface IImportTask {
		string Name { get; }

		void PerformOperation(Action<int> progress);
	}
}
