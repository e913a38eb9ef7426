/*
 * Gives callers named start, started and stopped hooks; each one logs the matching AppServer
 * message and discards its text.
 */
namespace BelnoRen {
	public class AppServerEventLog {
		public static void ReportAttemptStartService() {
			AppServer.AppServer.AppServerStartAttempted();
		}
		public static void ReportServiceStarted() {
			AppServer.AppServer.AppServerStarted();
		}
		public static void ReportServiceStopped() {
			AppServer.AppServer.AppServerStopped();
		}
	}
}
