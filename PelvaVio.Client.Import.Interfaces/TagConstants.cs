/*
 * String constants naming the spouse, fax, work and cell number fields.
 */
namespace PelvaVio.Client.Import.Interfaces {
	public static class TagConstants {
		public const string Spouse = "spouse";

		public const string FaxNumber = "fax_number";

		public const string WorkNumber = "work_number";

		public const string CellNumber = "cell_number";
	}

}
