namespace BelnoRen.Client {
	using System;
	using System.Resources;
	using System.Diagnostics;
	using System.Globalization;
	using BelnoRen.Messages;

	/// <summary>
	/// Strings and event log settings of the client exceptions (codes 0xE103xxxx).
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Client {
		static ResourceManager resourceMan;
		static CultureInfo resourceCulture;

		internal Client() { }

		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("BelnoRen.Client", typeof(Client).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		internal static readonly int EventCategoryId = 4;
		internal static readonly string EventLogName = "BelnoRen";
		internal static readonly string EventSourceName = "BelnoRenClient";

		/// <summary>
		/// Records the event details on the exception for a later LogToEventLog; any failure is
		/// swallowed so that logging never raises a second error.
		/// </summary>
		internal static void WriteEvent(string eventLog, string eventSource, int category, EventLogEntryType eventType, long eventId, object[] arguments, Exception error)
		{
			try {
				EventLogging.WriteEvent(eventLog, eventSource, category, eventType, eventId, arguments, error);
			} catch (Exception) {
			}
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Diagnostics.DebuggerStepThrough()]
		public static class ExceptionStrings {

			internal static string SafeFormat(string message, params object[] args)
			{
				try { return String.Format(resourceCulture, message, args); }
				catch { return (message ?? String.Empty); }
			}

			internal static string HelpLinkFormat(int hResult, string typeName)
			{
				return SafeFormat("http://my.belnoren.com/HResult/{0:x8}", hResult, typeName);
			}

			/// <summary>
			/// Looks up a localized string similar to The server returned error {0}: {1}.
			/// </summary>
			public static string UnexpectedContentException_int_ErrorNumber__string_Description_ {
				get {
					return ResourceManager.GetString("UnexpectedContentException(int ErrorNumber, string Description)", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The BelnoRen Office Add-In is taking too long to respond to the PIA.
			/// </summary>
			public static string BelnoRenNotRespondingException {
				get {
					return ResourceManager.GetString("BelnoRenNotRespondingException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Could not transition to and from states.
			/// </summary>
			public static string BadStateTransitionException {
				get {
					return ResourceManager.GetString("BadStateTransitionException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unable to query the details..
			/// </summary>
			public static string CannotQueryDetailsException {
				get {
					return ResourceManager.GetString("CannotQueryDetailsException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Failed to activate the Capture on Touch COM object.
			/// </summary>
			public static string CaptureOnTouchComActivationException {
				get {
					return ResourceManager.GetString("CaptureOnTouchComActivationException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unable to retreive capture on touch configuration data.
			/// </summary>
			public static string CaptureOnTouchConfigurationException {
				get {
					return ResourceManager.GetString("CaptureOnTouchConfigurationException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to No supported Capture on Touch installation could be detected on this machine.
			/// </summary>
			public static string CaptureOnTouchInstallationNotFoundException {
				get {
					return ResourceManager.GetString("CaptureOnTouchInstallationNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Failed to read the Capture on Touch user settings.
			/// </summary>
			public static string CaptureOnTouchUserSettingsNotFoundException {
				get {
					return ResourceManager.GetString("CaptureOnTouchUserSettingsNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Could not attach to the QuickBooks DLL. QuickBooks must be installed..
			/// </summary>
			public static string CouldNotAttachToQuickBooksException {
				get {
					return ResourceManager.GetString("CouldNotAttachToQuickBooksException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Could not create the QuickBooks message set..
			/// </summary>
			public static string CouldNotCreateMsgSetException {
				get {
					return ResourceManager.GetString("CouldNotCreateMsgSetException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Could not delete partially downloaded update file at {0}..
			/// </summary>
			public static string CouldNotDeleteCorruptedUpdateFileException {
				get {
					return ResourceManager.GetString("CouldNotDeleteCorruptedUpdateFileException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Manifest file {0} could not be opened..
			/// </summary>
			public static string CouldNotOpenManifestException {
				get {
					return ResourceManager.GetString("CouldNotOpenManifestException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unable to upload file at {0}..
			/// </summary>
			public static string CreateUploadFailedException {
				get {
					return ResourceManager.GetString("CreateUploadFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Directory {0} does not exist..
			/// </summary>
			public static string DirectoryDoesNotExistException {
				get {
					return ResourceManager.GetString("DirectoryDoesNotExistException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Must specify absolute paths for the directories..
			/// </summary>
			public static string DirectoryIsRelativeException {
				get {
					return ResourceManager.GetString("DirectoryIsRelativeException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The selected file is not a valid document..
			/// </summary>
			public static string DocumentNotValidException {
				get {
					return ResourceManager.GetString("DocumentNotValidException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The drive {0} is already in use; please select a different drive..
			/// </summary>
			public static string DriveAlreadyInUseException {
				get {
					return ResourceManager.GetString("DriveAlreadyInUseException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to An error occurred while downloading the file..
			/// </summary>
			public static string ErrorDownloadingFileException {
				get {
					return ResourceManager.GetString("ErrorDownloadingFileException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to A fatal error occurred while starting the application..
			/// </summary>
			public static string FatalStartupException {
				get {
					return ResourceManager.GetString("FatalStartupException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to A fatal error occurred while starting the service {0}..
			/// </summary>
			public static string FatalStartupException_string_svcName_ {
				get {
					return ResourceManager.GetString("FatalStartupException(string svcName)", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unable to retreive Capture on Touch update URI.
			/// </summary>
			public static string FetchUpdateUriException {
				get {
					return ResourceManager.GetString("FetchUpdateUriException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to We are sorry but your local file is corrupted, please Restore this document from BelnoRen site..
			/// </summary>
			public static string FileCorruptedException {
				get {
					return ResourceManager.GetString("FileCorruptedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to One or more of the selected files is too big to upload. Please select smaller files to upload..
			/// </summary>
			public static string FileTooBigException {
				get {
					return ResourceManager.GetString("FileTooBigException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to {0}.
			/// </summary>
			public static string FileTransferException {
				get {
					return ResourceManager.GetString("FileTransferException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The inbox is unavailable because BelnoRen Inbox Monitor is not installed..
			/// </summary>
			public static string InboxNotAvailableException {
				get {
					return ResourceManager.GetString("InboxNotAvailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to InstallUtil failed with error code {0}; see the log in {1}..
			/// </summary>
			public static string InstallUtilException_int_errorCode__string_logDir_ {
				get {
					return ResourceManager.GetString("InstallUtilException(int errorCode, string logDir)", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Data value is invalid..
			/// </summary>
			public static string InvalidDataException {
				get {
					return ResourceManager.GetString("InvalidDataException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Invalid queue type {0}..
			/// </summary>
			public static string InvalidQueueTypeException {
				get {
					return ResourceManager.GetString("InvalidQueueTypeException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The response is invalid..
			/// </summary>
			public static string InvalidResponseException {
				get {
					return ResourceManager.GetString("InvalidResponseException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Invalid rotation angle {0}.
			/// </summary>
			public static string InvalidRotationAngleException {
				get {
					return ResourceManager.GetString("InvalidRotationAngleException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The serialization path is invalid..
			/// </summary>
			public static string InvalidSerializationPathException {
				get {
					return ResourceManager.GetString("InvalidSerializationPathException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The queue {0} expected {1}..
			/// </summary>
			public static string InvalidTargetQueueException {
				get {
					return ResourceManager.GetString("InvalidTargetQueueException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Capture on Touch update URI {0} is invalid.
			/// </summary>
			public static string InvalidUpdateUriException {
				get {
					return ResourceManager.GetString("InvalidUpdateUriException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Invalid version string '{0}'..
			/// </summary>
			public static string InvalidVersionStringException {
				get {
					return ResourceManager.GetString("InvalidVersionStringException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The folder has changed. Please do the move again..
			/// </summary>
			public static string MoveDocumentFailedException {
				get {
					return ResourceManager.GetString("MoveDocumentFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The network is unavailable..
			/// </summary>
			public static string NetworkUnavailableException {
				get {
					return ResourceManager.GetString("NetworkUnavailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Queue {0} is not a commit queue..
			/// </summary>
			public static string NonCommitQueueException {
				get {
					return ResourceManager.GetString("NonCommitQueueException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The operation was stopped because the user signed out..
			/// </summary>
			public static string OperationSignOutException {
				get {
					return ResourceManager.GetString("OperationSignOutException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The operation was paused..
			/// </summary>
			public static string PauseAsCancelException {
				get {
					return ResourceManager.GetString("PauseAsCancelException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The Qbsvc.exe process is taking too long to respond.
			/// </summary>
			public static string PelvaVioNotRespondingException {
				get {
					return ResourceManager.GetString("PelvaVioNotRespondingException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Sign in to ProConnect, then try again..
			/// </summary>
			public static string ProConnectLogonRequiredException {
				get {
					return ResourceManager.GetString("ProConnectLogonRequiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Selected directory doesn't contain a .QBW file..
			/// </summary>
			public static string QBWFileRequiredException {
				get {
					return ResourceManager.GetString("QBWFileRequiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Queue {0} was not found..
			/// </summary>
			public static string QueueNotFoundException {
				get {
					return ResourceManager.GetString("QueueNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to No supported Quickbooks installation could be detected on this machine.
			/// </summary>
			public static string QuickBooksInstallationNotFoundException {
				get {
					return ResourceManager.GetString("QuickBooksInstallationNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The QuickBooks SDK failed..
			/// </summary>
			public static string QuickbooksSDKFailedException {
				get {
					return ResourceManager.GetString("QuickbooksSDKFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The application is in read-only mode..
			/// </summary>
			public static string ReadOnlyModeException {
				get {
					return ResourceManager.GetString("ReadOnlyModeException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to QuickBooks reported an error: {0}.
			/// </summary>
			public static string ResponseErrorException {
				get {
					return ResourceManager.GetString("ResponseErrorException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Failed to download file from the server, please try again..
			/// </summary>
			public static string RestoreFailedDownloadException {
				get {
					return ResourceManager.GetString("RestoreFailedDownloadException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Could not connect to the QuickBooks company file; please try again..
			/// </summary>
			public static string RetryQBConnectDatabaseException {
				get {
					return ResourceManager.GetString("RetryQBConnectDatabaseException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Save failed..
			/// </summary>
			public static string SaveFailedException {
				get {
					return ResourceManager.GetString("SaveFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unable to connect to scanner {0}..
			/// </summary>
			public static string ScanConnectFailureException {
				get {
					return ResourceManager.GetString("ScanConnectFailureException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Scan failed: {0}.
			/// </summary>
			public static string ScanFailedException {
				get {
					return ResourceManager.GetString("ScanFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to A scan is already in progress..
			/// </summary>
			public static string ScanInProgressException {
				get {
					return ResourceManager.GetString("ScanInProgressException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The scan produced no image..
			/// </summary>
			public static string ScanNoImageException {
				get {
					return ResourceManager.GetString("ScanNoImageException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The scan request was not found..
			/// </summary>
			public static string ScanRequestNotFoundException {
				get {
					return ResourceManager.GetString("ScanRequestNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The scanner is not available..
			/// </summary>
			public static string ScannerNotAvailableException {
				get {
					return ResourceManager.GetString("ScannerNotAvailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Communication error with server..
			/// </summary>
			public static string ServerCommunicationErrorException {
				get {
					return ResourceManager.GetString("ServerCommunicationErrorException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The server reported an error: {0}.
			/// </summary>
			public static string ServerErrorException {
				get {
					return ResourceManager.GetString("ServerErrorException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Some files failed: {0}.
			/// </summary>
			public static string SomeFilesFailedException {
				get {
					return ResourceManager.GetString("SomeFilesFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unable to retrieve the roles..
			/// </summary>
			public static string UnableToRetrieveRolesException {
				get {
					return ResourceManager.GetString("UnableToRetrieveRolesException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unexpected end of stream: expected {0} bytes, read {1}..
			/// </summary>
			public static string UnexpectedEndOfStreamException {
				get {
					return ResourceManager.GetString("UnexpectedEndOfStreamException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unknown subscription type..
			/// </summary>
			public static string UnknownSubscriptionTypeException {
				get {
					return ResourceManager.GetString("UnknownSubscriptionTypeException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Unknown transaction..
			/// </summary>
			public static string UnknownTransactionException {
				get {
					return ResourceManager.GetString("UnknownTransactionException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Failed to download the latest update package.
			/// </summary>
			public static string UpdatePackageDownloadFailedException {
				get {
					return ResourceManager.GetString("UpdatePackageDownloadFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Downloaded update package does not match the checksum on the server, please try again..
			/// </summary>
			public static string UpdatePackagesIsCorruptedException {
				get {
					return ResourceManager.GetString("UpdatePackagesIsCorruptedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The operation was cancelled by the user..
			/// </summary>
			public static string UserCancelException {
				get {
					return ResourceManager.GetString("UserCancelException", resourceCulture);
				}
			}
		}
	}
}
