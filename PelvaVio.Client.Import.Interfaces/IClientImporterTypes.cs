/*
 * Describes one kind of client importer: whether it is active, its names and domain, which data
 * file or folder it needs, and a Create method that builds the importer.
 */
namespace PelvaVio.Client.Import.Interfaces {

	/// <summary>
	/// Interface access class for alternative client importer implementations
	/// </summary>
	public interface IClientImporterTypes {
		bool IsActive(bool hasValidTarget);

		string Name { get; }

		string Domain { get; }

		string DisplayName { get; }

		IClientImporter Create();

		bool CreateFirmAlias { get; }

		bool PromptForFile { get; }

		bool SupportsFilePickup { get; }

		bool RequiresDataFile { get; }

		string DataFile { get; set; }

		bool RequiresDataFolder { get; }

		string DataFolder { get; set; }
	}
}
