/*
 * Common identity of an imported folder, document or issue: an id, a hidden flag and a name.
 */
namespace PelvaVio.Client.Import.Interfaces.Visitor {
	public interface IFolderImportItem {
		string Id { get; }

		bool IsHidden { get; }

		string Name { get; }
	}
}
