/*
 * Holds three independent availability flags, each settable and false by default.
 */
namespace PelvaVio.Client.DataModel.FileRouter {
	public class FileRouteOptions {
		public bool IsConnectedDesktopAvailable { get; set; }
		public bool IsScanToPdfAvailable { get; set; }
		public bool IsQbToolbarAvailable { get; set; }
	}
}
