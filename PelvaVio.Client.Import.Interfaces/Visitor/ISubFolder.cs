/*
 * Folder in an import tree with its type, child folders, documents and categories, plus a lock
 * that Unlock may release when given the right password.
 */
using System.Collections.Generic;

using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.Import.Interfaces.Visitor {
	public interface ISubFolder : IFolderImportItem {

		ImportFolderType FolderType { get; }

		int ExtFolderType { get; }

		List<ISubFolder> SubFolders { get; }

		List<IDocumentInfo> Documents { get; }

		string[] Categories { get; }

		bool IsLocked { get; }

		bool Unlock(string trypwd);

		bool IsPasswordProtected { get; }
	}
}
