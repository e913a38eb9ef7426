namespace BelnoRen.Client {
	using System;
	using System.Resources;
	using System.Diagnostics;
	using System.Globalization;
	using BelnoRen.Messages;

	/// <summary>
	/// Strings and event log settings of the client SDK (ELTABEX_) exceptions (codes 0xE104xxxx).
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class SDK10 {
		static ResourceManager resourceMan;
		static CultureInfo resourceCulture;

		internal SDK10() { }

		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("BelnoRen.SDK10", typeof(SDK10).Assembly);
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
			/// Looks up a localized string similar to Communication error with server..
			/// </summary>
			public static string ELTABEX_BelnoRenServerCommunicationException {
				get {
					return ResourceManager.GetString("ELTABEX_BelnoRenServerCommunicationException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Transaction id was blank.
			/// </summary>
			public static string ELTABEX_BlankTransactionIdException {
				get {
					return ResourceManager.GetString("ELTABEX_BlankTransactionIdException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Transaction type was blank.
			/// </summary>
			public static string ELTABEX_BlankTransactionTypeException {
				get {
					return ResourceManager.GetString("ELTABEX_BlankTransactionTypeException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Company not registered.
			/// </summary>
			public static string ELTABEX_CompanyNotRegisterException {
				get {
					return ResourceManager.GetString("ELTABEX_CompanyNotRegisterException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Error loading service.
			/// </summary>
			public static string ELTABEX_ErrorLoadingServicesException {
				get {
					return ResourceManager.GetString("ELTABEX_ErrorLoadingServicesException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to There was an error uploading the document: {0}.
			/// </summary>
			public static string ELTABEX_ErrorUploadingDocumentException {
				get {
					return ResourceManager.GetString("ELTABEX_ErrorUploadingDocumentException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to File not found.
			/// </summary>
			public static string ELTABEX_FileNotFoundException {
				get {
					return ResourceManager.GetString("ELTABEX_FileNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Folder association not found.
			/// </summary>
			public static string ELTABEX_FolderAssociationNotFoundException {
				get {
					return ResourceManager.GetString("ELTABEX_FolderAssociationNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Invalid document attributes were provided: {0}.
			/// </summary>
			public static string ELTABEX_InvalidDocumentAttributesException {
				get {
					return ResourceManager.GetString("ELTABEX_InvalidDocumentAttributesException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to URI is invalid: {0}.
			/// </summary>
			public static string ELTABEX_InvalidUriException {
				get {
					return ResourceManager.GetString("ELTABEX_InvalidUriException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to The username or password is incorrect..
			/// </summary>
			public static string ELTABEX_InvalidUserNameOrPasswordException {
				get {
					return ResourceManager.GetString("ELTABEX_InvalidUserNameOrPasswordException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to {0}.
			/// </summary>
			public static string ELTABEX_MaintenanceWindowException {
				get {
					return ResourceManager.GetString("ELTABEX_MaintenanceWindowException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Transaction detail info not provided.
			/// </summary>
			public static string ELTABEX_TransactionDetailsNotProvidedException {
				get {
					return ResourceManager.GetString("ELTABEX_TransactionDetailsNotProvidedException", resourceCulture);
				}
			}

			/// <summary>
			/// Looks up a localized string similar to Transaction detail info not found.
			/// </summary>
			public static string ELTABEX_TrasactionDetailsNotFoundException {
				get {
					return ResourceManager.GetString("ELTABEX_TrasactionDetailsNotFoundException", resourceCulture);
				}
			}
		}
	}
}
