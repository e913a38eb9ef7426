namespace PelvaVio.Client.Import.Interfaces.Visitor {
	/// <summary>
	/// A document inside an imported folder.
	/// </summary>
	public interface IDocumentInfo: IFolderImportItem {
		string FileName { get; }

		int DocType { get; }

		/// <summary>
		/// Categories to be assigned
		/// </summary>
		string[] Categories { get; }
	}
}
