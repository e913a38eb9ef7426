/*
 * Callback contract for walking imported folders. ImportVisitor calls Initialize with a folder
 * count, then StartFolder and EndFolder around each folder it enters. The flag properties decide
 * whether it reports client fields, issues, subfolders, documents and hidden items.
 * ImportDocumentData carries one document's id, display and original names, relative folder path,
 * file path and categories.
 */
using System;
using System.Collections.Generic;

using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.Import.Interfaces.Visitor {
	public struct ImportDocumentData {
		public string Id;
		public string Name;
		public int DocType;
		public string[] RelPath;
		public string FilePath;
		public string[] Categories;
		public string OriginalName;
	}

	public interface IClientImportVisitor {
		void Initialize(ImportVisitor importVisitor, int count);


		bool StartFolder(ImportFolderData folderData);

			IEnumerable<string> GetPassword(ImportFolderData info);

		bool VisitHidden { get; }


			bool QueryClientInfo { get; }

			void AddClientInfo(string name, object value);

		bool QueryIssues { get; }

			void AddIssue(string issueId, DateTime issueDate, string issueDesc, bool resolved, DateTime resolutionDate, string resolutionDesc);

		bool RecurseSubFolders { get; }

		bool QueryDocuments { get; }

			void VisitDocument(ImportDocumentData documentData);

		void EndFolder(ImportFolderData folderData);
	}
}
