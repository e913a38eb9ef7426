using System.Collections.Generic;

namespace PelvaVio.Client.Import.Interfaces.Visitor {
	/// <summary>
	/// A top-level folder that may also carry client fields and issues.
	/// </summary>
	public interface IRootFolder: ISubFolder {

		/// <summary>
		/// Name-value pairs for folder fields of client folders.
		/// </summary>
		List<KeyValuePair<string, object>> Fields { get; }

		/// <summary>
		/// Folder issues
		/// </summary>
		List<IFolderIssue> Issues { get; }
	}
}
