using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.Import.Interfaces {
	/// <summary>
	/// Interface acccess class for client importers implementations
	/// </summary>
	public interface IClientImporter {
		string Domain { get; }

		FirmInfo Firm { get; }

		IFilePickup CreateFilePickup();

		IClientInfoImporter CreateImport();
	}
}
