/*
 * Issue recorded on a folder, with its date and description and, once resolved, its resolution
 * date and description.
 */
using System;

namespace PelvaVio.Client.Import.Interfaces.Visitor {
	public interface IFolderIssue: IFolderImportItem {

		DateTime IssueDate { get; }

		string IssueDesc { get; }

		bool Resolved { get; }

		DateTime ResolutionDate { get; }

		string ResolutionDesc { get; }
	}
}
