namespace BelnoRen
{
	using System;
	using System.Diagnostics;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class General {
        
		private static global::System.Resources.ResourceManager resourceMan;
        
		private static global::System.Globalization.CultureInfo resourceCulture;
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal General() {
		}
        
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelnoRen.General", typeof(General).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
        
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
        
		internal static string PublicKey {
			get {
				return ResourceManager.GetString("PublicKey", resourceCulture);
			}
		}

		/// <summary>
		/// Attempts to create the correct exception type for a given HResult.
		/// </summary>
		public static bool TryCreateException(int hResult, string message, out Exception exception)
		{
			switch (hResult)
			{
				case unchecked((int)0xA1000001):
					exception = AccessDenied.Create(hResult, message);
					break;
				case unchecked((int)0xE1000002):
					exception = DocumentNotAvailableException.Create(hResult, message);
					break;
				case unchecked((int)0xA1000003):
					exception = FileAlreadyExistsException.Create(hResult, message);
					break;
				case unchecked((int)0xA1000004):
					exception = FolderAlreadyExistsException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000005):
					exception = InstanceIsNullException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000006):
					exception = InvalidDataType.Create(hResult, message);
					break;
				case unchecked((int)0xA1000007):
					exception = InvalidUsernameOrPassword.Create(hResult, message);
					break;
				case unchecked((int)0xA1000008):
					exception = LockViolationException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000009):
					exception = MaintenanceException.Create(hResult, message);
					break;
				case unchecked((int)0xA100000A):
					exception = ObjectAlreadyExists.Create(hResult, message);
					break;
				case unchecked((int)0xE100000B):
					exception = ObjectLockedException.Create(hResult, message);
					break;
				case unchecked((int)0xE100000C):
					exception = ObjectNotFound.Create(hResult, message);
					break;
				case unchecked((int)0xE100000D):
					exception = ServiceAlreadyExistsException.Create(hResult, message);
					break;
				case unchecked((int)0xE100000E):
					exception = ServiceDoesNotExistException.Create(hResult, message);
					break;
				case unchecked((int)0xE1007FFF):
					exception = UnknownException.Create(hResult, message);
					break;
				case unchecked((int)0xA100000F):
					exception = VaultAlreadyExistsException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000010):
					exception = WriteVersionConflictedException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000012):
					exception = InvalidBase32StringException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000013):
					exception = InvalidVersionException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000014):
					exception = QueueShutdownException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000015):
					exception = UnknownArgumentException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000016):
					exception = ValueDoesNotExistException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000017):
					exception = ValueNotEqualException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000018):
					exception = ValueNotSpecifiedException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000019):
					exception = LoadException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000024):
					exception = SdkInitializationFailedException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000025):
					exception = InvalidSdkClientIdException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000026):
					exception = BadRequestException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000027):
					exception = InvalidPublicKeyException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000028):
					exception = InvalidRangeErrorException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000029):
					exception = LicensingException.Create(hResult, message);
					break;
				case unchecked((int)0xE100002A):
					exception = FileExceedsMaxSizeException.Create(hResult, message);
					break;
				case unchecked((int)0xE100002B):
					exception = UserCannotBeInvitedWhenNotActiveException.Create(hResult, message);
					break;
				case unchecked((int)0xE100002C):
					exception = UserCannotInviteWhenNotActiveException.Create(hResult, message);
					break;
				case unchecked((int)0xE100002D):
					exception = TrialEndedException.Create(hResult, message);
					break;
				case unchecked((int)0xE100002E):
					exception = AccountClosedException.Create(hResult, message);
					break;
				case unchecked((int)0xE100002F):
					exception = VaultClosedException.Create(hResult, message);
					break;
				case unchecked((int)0xE1000030):
					exception = AccountSuspendedException.Create(hResult, message);
					break;

				default:
					exception = null;
					return false;
			}

			return true;
		}

		internal static void WriteEvent(string eventLog, string eventSource, int category, EventLogEntryType eventType, long eventId, object[] arguments, Exception error)
		{
			try
			{
				BelnoRen.Messages.EventLogging.WriteEvent(eventLog, eventSource, category, eventType, eventId, arguments, error);
			}
			catch
			{
			}
		}

		internal static readonly int EventFacilityId = 256;
		internal static readonly int EventCategoryId = 1;
		internal static readonly string EventLogName = "BelnoRen";
		internal static readonly string EventSourceName = "BelnoRen";

		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
		[System.Diagnostics.DebuggerStepThrough]
		public static class ExceptionStrings
		{
			internal static string SafeFormat(string message, params object[] args)
			{
				try
				{
					return string.Format(General.resourceCulture, message, args);
				}
				catch
				{
					return message ?? string.Empty;
				}
			}

			internal static string HelpLinkFormat(int hResult, string typeName)
			{
				return SafeFormat("http://my.belnoren.example/HResult/{0:x8}", hResult, typeName);
			}

			public static string AccessDenied { get { return General.ResourceManager.GetString("AccessDenied", General.resourceCulture); } }

			public static string AccessDenied_string_message_ { get { return General.ResourceManager.GetString("AccessDenied(string message)", General.resourceCulture); } }

			public static string DocumentNotAvailableException { get { return General.ResourceManager.GetString("DocumentNotAvailableException", General.resourceCulture); } }

			public static string FileAlreadyExistsException { get { return General.ResourceManager.GetString("FileAlreadyExistsException", General.resourceCulture); } }

			public static string FileAlreadyExistsException_string_name_ { get { return General.ResourceManager.GetString("FileAlreadyExistsException(string name)", General.resourceCulture); } }

			public static string FolderAlreadyExistsException { get { return General.ResourceManager.GetString("FolderAlreadyExistsException", General.resourceCulture); } }

			public static string InstanceIsNullException { get { return General.ResourceManager.GetString("InstanceIsNullException", General.resourceCulture); } }

			public static string InvalidDataType { get { return General.ResourceManager.GetString("InvalidDataType", General.resourceCulture); } }

			public static string InvalidUsernameOrPassword { get { return General.ResourceManager.GetString("InvalidUsernameOrPassword", General.resourceCulture); } }

			public static string LockViolationException { get { return General.ResourceManager.GetString("LockViolationException", General.resourceCulture); } }

			public static string MaintenanceException { get { return General.ResourceManager.GetString("MaintenanceException", General.resourceCulture); } }

			public static string ObjectAlreadyExists { get { return General.ResourceManager.GetString("ObjectAlreadyExists", General.resourceCulture); } }

			public static string ObjectLockedException { get { return General.ResourceManager.GetString("ObjectLockedException", General.resourceCulture); } }

			public static string ObjectNotFound { get { return General.ResourceManager.GetString("ObjectNotFound", General.resourceCulture); } }

			public static string ServiceAlreadyExistsException { get { return General.ResourceManager.GetString("ServiceAlreadyExistsException", General.resourceCulture); } }

			public static string ServiceDoesNotExistException { get { return General.ResourceManager.GetString("ServiceDoesNotExistException", General.resourceCulture); } }

			public static string VaultAlreadyExistsException { get { return General.ResourceManager.GetString("VaultAlreadyExistsException", General.resourceCulture); } }

			public static string WriteVersionConflictedException { get { return General.ResourceManager.GetString("WriteVersionConflictedException", General.resourceCulture); } }

			public static string WriteVersionConflictedException_object_ObjectIdentity__uint_CurrentVersion__uint_ExistingVersion_ { get { return General.ResourceManager.GetString("WriteVersionConflictedException(object ObjectIdentity, uint CurrentVersion, uint ExistingVersion)", General.resourceCulture); } }

			public static string UnknownException { get { return General.ResourceManager.GetString("UnknownException", General.resourceCulture); } }

			public static string InvalidBase32StringException { get { return General.ResourceManager.GetString("InvalidBase32StringException", General.resourceCulture); } }

			public static string InvalidVersionException { get { return General.ResourceManager.GetString("InvalidVersionException", General.resourceCulture); } }

			public static string QueueShutdownException { get { return General.ResourceManager.GetString("QueueShutdownException", General.resourceCulture); } }

			public static string UnknownArgumentException { get { return General.ResourceManager.GetString("UnknownArgumentException", General.resourceCulture); } }

			public static string ValueDoesNotExistException { get { return General.ResourceManager.GetString("ValueDoesNotExistException", General.resourceCulture); } }

			public static string ValueNotEqualException { get { return General.ResourceManager.GetString("ValueNotEqualException", General.resourceCulture); } }

			public static string ValueNotSpecifiedException { get { return General.ResourceManager.GetString("ValueNotSpecifiedException", General.resourceCulture); } }

			public static string LoadException { get { return General.ResourceManager.GetString("LoadException", General.resourceCulture); } }

			public static string SdkInitializationFailedException { get { return General.ResourceManager.GetString("SdkInitializationFailedException", General.resourceCulture); } }

			public static string InvalidSdkClientIdException_string_message_ { get { return General.ResourceManager.GetString("InvalidSdkClientIdException(string message)", General.resourceCulture); } }

			public static string BadRequestException { get { return General.ResourceManager.GetString("BadRequestException", General.resourceCulture); } }

			public static string InvalidPublicKeyException { get { return General.ResourceManager.GetString("InvalidPublicKeyException", General.resourceCulture); } }

			public static string InvalidRangeErrorException { get { return General.ResourceManager.GetString("InvalidRangeErrorException", General.resourceCulture); } }

			public static string LicensingException { get { return General.ResourceManager.GetString("LicensingException", General.resourceCulture); } }

			public static string FileExceedsMaxSizeException { get { return General.ResourceManager.GetString("FileExceedsMaxSizeException", General.resourceCulture); } }

			public static string UserCannotBeInvitedWhenNotActiveException { get { return General.ResourceManager.GetString("UserCannotBeInvitedWhenNotActiveException", General.resourceCulture); } }

			public static string UserCannotInviteWhenNotActiveException { get { return General.ResourceManager.GetString("UserCannotInviteWhenNotActiveException", General.resourceCulture); } }

			public static string TrialEndedException { get { return General.ResourceManager.GetString("TrialEndedException", General.resourceCulture); } }

			public static string AccountClosedException { get { return General.ResourceManager.GetString("AccountClosedException", General.resourceCulture); } }

			public static string VaultClosedException { get { return General.ResourceManager.GetString("VaultClosedException", General.resourceCulture); } }

			public static string AccountSuspendedException { get { return General.ResourceManager.GetString("AccountSuspendedException", General.resourceCulture); } }
		}
	}
}
