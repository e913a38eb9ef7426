/*
 * Disposable source of root folders, reachable by ordinal or by id with an addChildren flag, plus
 * a template root.
 */
using System;
using System.Collections.Generic;

namespace PelvaVio.Client.Import.Interfaces.Visitor {
	public interface IFolderImportProvider: IDisposable, IEnumerable<IRootFolder> {
		int RootFolderCount { get; }

		IRootFolder GetTemplate();

		IRootFolder RootFolderByOrdinal(int ordinal, bool addChildren);

		IRootFolder RootFolderById(string folderId, bool addChildren);
	}
}
