/*
 * Exposes a single flag telling whether valid targets exist for these importer types.
 */
namespace PelvaVio.Client.Import.Interfaces {
	public interface ILacerteProseriesTypes {
		bool HasValidTargets { get; }
	}
}
