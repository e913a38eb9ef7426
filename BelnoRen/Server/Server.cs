/*
 * Turns numeric error codes into typed exceptions and supplies localized message strings named
 * after those exception types. TryCreateException treats the code as unsigned and subtracts a
 * fixed base. It then switches on the resulting offset and calls the matching type's static Create
 * with the original code and message. The nested ExceptionStrings class reads one resource string
 * per exception name through the ResourceManager, which is built once on first use. Every lookup
 * shares the Culture value. ExceptionStrings also offers SafeFormat and HelpLinkFormat for
 * building message and help-link text.
 */
namespace BelnoRen.Server {
	using System;
	using System.IO;
	using System.Text;
	using System.Reflection;
	using System.Resources;
	using System.Diagnostics;
	using System.Globalization;
	using BelnoRen.Messages;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel;
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal partial class Server {
		/// <summary>
		/// Stays null until the first read of ResourceManager, then holds the instance that every
		/// later lookup reuses.
		/// </summary>
		static ResourceManager resourceMan;
		/// <summary>
		/// Shared by resource lookups and SafeFormat. While null, lookups follow the current UI
		/// culture and formatting follows the current culture.
		/// </summary>
		static CultureInfo resourceCulture;
	
		/// <summary>
		/// Every member in this class is static, so an instance carries no state of its own.
		/// </summary>
		internal Server() { }
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("BelnoRen.Server", typeof(Server).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		/// <summary>
		/// On a known code, creates the matching exception and returns true. Otherwise sets
		/// exception to null and returns false. Create always receives the original signed hResult
		/// and the message unchanged.
		/// </summary>
		public static bool TryCreateException(int hResult, string message, out Exception exception) {
			// The unchecked cast keeps the bit pattern, so a negative code becomes a large
			// unsigned value instead of failing a range check.
			uint error = unchecked((uint)hResult);
			// The wrapping subtraction finds the offset and pushes out-of-range codes past every
			// case. For example, -519962623 gives 0 and -519962604 gives 19
			// (DocumentNotFoundException). -519962624 wraps to 4294967295, and 0 gives 519962623,
			// so both reach default.
			switch (unchecked(error - (uint)-519962623)) {
				// Offset 0 is the base itself, so hResult -519962623 maps here.
				case 0: exception = HttpResponseException.Create(hResult, message); return true;
				case 1: exception = InvalidStickyNoteMode.Create(hResult, message); return true;
				case 2: exception = NullDocumentId.Create(hResult, message); return true;
				case 3: exception = NullStickyNoteId.Create(hResult, message); return true;
				case 4: exception = NullViewContextReference.Create(hResult, message); return true;
				case 5: exception = SummaryInfoNotAvailable.Create(hResult, message); return true;
				case 6: exception = AccountNotFoundException.Create(hResult, message); return true;
				case 7: exception = SimpleViewAccessDeniedException.Create(hResult, message); return true;
				case 8: exception = DateNotValidException.Create(hResult, message); return true;
				case 9: exception = EmailsOutOfBoundException.Create(hResult, message); return true;
				case 10: exception = MalformedEmailException.Create(hResult, message); return true;
				case 11: exception = NoEmailSpecifiedException.Create(hResult, message); return true;
				case 12: exception = DataFormatException.Create(hResult, message); return true;
				case 13: exception = InvalidQueryStringException.Create(hResult, message); return true;
				case 14: exception = InvalidStateTransitionException.Create(hResult, message); return true;
				case 15: exception = DownloadFailedException.Create(hResult, message); return true;
				case 16: exception = StreamIsOpenException.Create(hResult, message); return true;
				case 17: exception = ASPNetStateNotAvailableException.Create(hResult, message); return true;
				case 18: exception = ContentEncodingNotSupportedException.Create(hResult, message); return true;
				// Offset 19: hResult -519962604 lands on this case.
				case 19: exception = DocumentNotFoundException.Create(hResult, message); return true;
				case 20: exception = FileExceedsMaxLimitException.Create(hResult, message); return true;
				case 21: exception = InvalidContentException.Create(hResult, message); return true;
				case 22: exception = InvalidDocumentException.Create(hResult, message); return true;
				case 23: exception = InvalidUploadIdException.Create(hResult, message); return true;
				case 24: exception = ServerReplyFailureException.Create(hResult, message); return true;
				case 25: exception = UnableToCreateException.Create(hResult, message); return true;
				case 26: exception = WebUploadFailedException.Create(hResult, message); return true;
				case 27: exception = InvalidPassword.Create(hResult, message); return true;
				case 28: exception = InvalidPermissionsException.Create(hResult, message); return true;
				case 29: exception = ItemIsExpiredException.Create(hResult, message); return true;
				case 30: exception = UserAccountActivated.Create(hResult, message); return true;
				case 31: exception = UserNotActive.Create(hResult, message); return true;
				case 32: exception = UserNotActiveAndExpired.Create(hResult, message); return true;
				case 33: exception = FailedToStoreDocumentException.Create(hResult, message); return true;
				case 34: exception = RelativeURINotSupportedException.Create(hResult, message); return true;
				case 35: exception = ServerDoesNotExistException.Create(hResult, message); return true;
				case 36: exception = UnknownOperationException.Create(hResult, message); return true;
				case 37: exception = VolumeDoesNotExistException.Create(hResult, message); return true;
				case 38: exception = WebExecuteException.Create(hResult, message); return true;
				case 39: exception = XmlReaderContentException.Create(hResult, message); return true;
				case 40: exception = CorruptDocumentException.Create(hResult, message); return true;
				case 41: exception = DatabaseException.Create(hResult, message); return true;
				case 42: exception = InvalidDateFormatException.Create(hResult, message); return true;
				case 43: exception = InvalidLockStateException.Create(hResult, message); return true;
				case 44: exception = InvalidAccountNumberException.Create(hResult, message); return true;
				case 45: exception = InvalidGroupException.Create(hResult, message); return true;
				case 46: exception = InvalidNotificationFormatException.Create(hResult, message); return true;
				case 47: exception = MailMergePropertyCannotBeEmptyException.Create(hResult, message); return true;
				case 48: exception = UnknownNotifiicationArgumentException.Create(hResult, message); return true;
				case 49: exception = BadInvitiationPasswordException.Create(hResult, message); return true;
				case 50: exception = BillingPlanIsNotActiveException.Create(hResult, message); return true;
				case 51: exception = BonusPackNotFoundException.Create(hResult, message); return true;
				case 52: exception = CannotDowngradeDiskspaceExceededException.Create(hResult, message); return true;
				case 53: exception = CannotDowngradePlanException.Create(hResult, message); return true;
				case 54: exception = CannotDowngradeWithBonusPlansException.Create(hResult, message); return true;
				case 55: exception = CanNotRemoveBonusPackException.Create(hResult, message); return true;
				case 56: exception = CannotRemoveLastAdminException.Create(hResult, message); return true;
				case 57: exception = CannotRemoveLastUserException.Create(hResult, message); return true;
				case 58: exception = CannotRemoveYourselfAdminException.Create(hResult, message); return true;
				// Offset 59 comes from hResult -519962564.
				case 59: exception = CannotRemoveYourselfException.Create(hResult, message); return true;
				case 60: exception = CannotUpgradePlanException.Create(hResult, message); return true;
				case 61: exception = CreditCardInformationRequiredException.Create(hResult, message); return true;
				case 62: exception = DocumentCountTooLargeException.Create(hResult, message); return true;
				case 63: exception = InvalidPasswordException.Create(hResult, message); return true;
				case 64: exception = NoResultsException.Create(hResult, message); return true;
				case 65: exception = NotEnoughDiskSpaceForUpgradeException.Create(hResult, message); return true;
				case 66: exception = OnlyOneFreeAccountAllowedPerAccountException.Create(hResult, message); return true;
				case 67: exception = PaginationNotSupportException.Create(hResult, message); return true;
				case 68: exception = SmartAdvisorQualificationRequiredException.Create(hResult, message); return true;
				case 69: exception = TooManyInvitedMembersException.Create(hResult, message); return true;
				case 70: exception = TooManyPendingInvitesException.Create(hResult, message); return true;
				case 71: exception = UnknownDocumentTypeException.Create(hResult, message); return true;
				case 72: exception = UploadWillExceedLimitException.Create(hResult, message); return true;
				case 73: exception = UserAlreadyAMemberOfAccountException.Create(hResult, message); return true;
				case 74: exception = UserAlreadyHoldsFreeAccountException.Create(hResult, message); return true;
				case 75: exception = UserInvitationAlreadyProcessedException.Create(hResult, message); return true;
				case 76: exception = UserInvitationExpiredException.Create(hResult, message); return true;
				case 77: exception = OnlyAdminCanAccessException.Create(hResult, message); return true;
				case 78: exception = UserLimitExceededException.Create(hResult, message); return true;
				case 79: exception = SearchIndexNotAvailableException.Create(hResult, message); return true;
				case 80: exception = InvalidOrderStatusException.Create(hResult, message); return true;
				case 81: exception = ArchivesNotAvailableException.Create(hResult, message); return true;
				case 82: exception = SearchProcessingException.Create(hResult, message); return true;
				case 83: exception = UnsupportedGroupInInvitationException.Create(hResult, message); return true;
				case 84: exception = AttemptToBillCustomerTwiceException.Create(hResult, message); return true;
				case 85: exception = CannotInviteFirmMembersAsClientsException.Create(hResult, message); return true;
				case 86: exception = UpgradeBKException.Create(hResult, message); return true;
				case 87: exception = DestinationVaultException.Create(hResult, message); return true;
				case 88: exception = CannotAddBonusPackException.Create(hResult, message); return true;
				case 89: exception = GuestsCannotBeVaultManagerException.Create(hResult, message); return true;
				case 90: exception = EmptyWhereClauseException.Create(hResult, message); return true;
				case 91: exception = InvalidTrasactionStateException.Create(hResult, message); return true;
				case 92: exception = TransactionSpansMultipleDBException.Create(hResult, message); return true;
				case 93: exception = CorruptFileDetectedException.Create(hResult, message); return true;
				case 94: exception = CouldNotConnectToReportingServerException.Create(hResult, message); return true;
				case 95: exception = CouldNotUnlockChilkatException.Create(hResult, message); return true;
				case 96: exception = InvalidMediaIdFoundException.Create(hResult, message); return true;
				case 97: exception = InvalidMediaLocationException.Create(hResult, message); return true;
				case 98: exception = NoMediaLocationFoundException.Create(hResult, message); return true;
				case 99: exception = OnlyOneStreamPerFileException.Create(hResult, message); return true;
				// Offset 100 corresponds to hResult -519962523.
				case 100: exception = CreateMonthlyInvoicingAlreadyRanException.Create(hResult, message); return true;
				case 101: exception = FoundNewInvoiceFromPreviousTimePeriodException.Create(hResult, message); return true;
				case 102: exception = InvoiceAmountsChangedInTimePeriodException.Create(hResult, message); return true;
				case 103: exception = UnzipFailedException.Create(hResult, message); return true;
				case 104: exception = ZipFailedException.Create(hResult, message); return true;
				case 105: exception = MissingBackupFileException.Create(hResult, message); return true;
				case 106: exception = OneOrMoreCorruptDocumentsException.Create(hResult, message); return true;
				case 107: exception = TooManyMediaOfTypeException.Create(hResult, message); return true;
				case 108: exception = DatabaseConnectionRequiredException.Create(hResult, message); return true;
				case 109: exception = InvalidMediaTypeTransitionException.Create(hResult, message); return true;
				case 110: exception = MediaGenerationExistsException.Create(hResult, message); return true;
				case 111: exception = IncorrectMediaGenerationException.Create(hResult, message); return true;
				case 112: exception = ProgramFailedException.Create(hResult, message); return true;
				case 113: exception = SlaveNotReplicatingDataException.Create(hResult, message); return true;
				case 114: exception = VersionMismatchException.Create(hResult, message); return true;
				case 115: exception = BackupOrRestoreOperationFailedException.Create(hResult, message); return true;
				case 116: exception = ActivityNotFoundOrLockedException.Create(hResult, message); return true;
				case 117: exception = DocumentAlreadyCompleteException.Create(hResult, message); return true;
				case 118: exception = DocumentVersionSyncException.Create(hResult, message); return true;
				case 119: exception = InvalidDocumentChunkException.Create(hResult, message); return true;
				case 120: exception = InvalidSchemaRevisionException.Create(hResult, message); return true;
				case 121: exception = ActivityMustBeLockedException.Create(hResult, message); return true;
				case 122: exception = CancelWorkflowActivityException.Create(hResult, message); return true;
				case 123: exception = CouldNotRetrieveReportingConsumeDateException.Create(hResult, message); return true;
				case 124: exception = InvalidAuthorizeNetResponseException.Create(hResult, message); return true;
				case 125: exception = WorkflowExecutionFailedException.Create(hResult, message); return true;
				case 126: exception = WorkflowNotAvailableException.Create(hResult, message); return true;
				// Offsets 127 and 128 have no case, so hResult -519962496 and -519962495 fall to
				// default and return false.
				case 129: exception = HealthCheckFailedException.Create(hResult, message); return true;
				// Offset 130 is skipped too, so hResult -519962493 returns false.
				case 131: exception = ProvisionModelHasErrorsException.Create(hResult, message); return true;
				case 132: exception = CannotUpgradeAppContextException.Create(hResult, message); return true;
				case 133: exception = NotAccountBaseGroupException.Create(hResult, message); return true;
				case 134: exception = CannotRemovePrimaryContactFromAdministratorsException.Create(hResult, message); return true;
				// Offset 135 has no case.
				case 136: exception = HttpClientDisconnectedException.Create(hResult, message); return true;
				case 137: exception = UserRequestedActivationLinkButIsExpiredException.Create(hResult, message); return true;
				case 138: exception = SearchNotSupportedHereException.Create(hResult, message); return true;
				case 139: exception = UserAlreadyAMemberException.Create(hResult, message); return true;
				case 140: exception = DocumentProcessingException.Create(hResult, message); return true;
				// Offset 141 has no case.
				case 142: exception = CompanyAlreadyHasAnAliasOfThisTypeException.Create(hResult, message); return true;
				case 143: exception = AliasAttachedToDifferentCompanyException.Create(hResult, message); return true;
				case 144: exception = DownloadVersionFailedException.Create(hResult, message); return true;
				// Offset 145 has no case.
				case 146: exception = ActivityLogModifiedException.Create(hResult, message); return true;
				case 147: exception = InvalidDestinationException.Create(hResult, message); return true;
				case 148: exception = AccessControlMaxLengthExceededException.Create(hResult, message); return true;
				case 149: exception = LicenseException.Create(hResult, message); return true;
				case 150: exception = UpdateConstraintViolationException.Create(hResult, message); return true;
				case 151: exception = MissingIdException.Create(hResult, message); return true;
				// Offset 152 (hResult -519962471) is the highest value mapped.
				case 152: exception = ConflictingEntityReferencesException.Create(hResult, message); return true;
				// Reached by any gap and by any offset above 152, such as hResult -519962470 at
				// offset 153. Callers must test the return value, because exception is null here.
				default: exception = null; return false;
			}
		}

		/// <summary>
		/// Static readonly rather than const, so referencing code reads the value at run time
		/// instead of compiling a copy in.
		/// </summary>
		internal static readonly int EventFacilityId = 258;

		internal static readonly int EventCategoryId = 3;

		/// <summary>
		/// The log name and the source name below hold the same string.
		/// </summary>
		internal static readonly string EventLogName = "BelnoRen";

		internal static readonly string EventSourceName = "BelnoRen";

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Diagnostics.DebuggerStepThrough()]
		public static class ExceptionStrings {

			/// <summary>
			/// Formats with the shared culture. If String.Format throws, this returns the raw
			/// message, or an empty string for a null message, so building a message never throws.
			/// For example, "{2}" with only two arguments throws FormatException, and the
			/// unformatted "{2}" text comes back.
			/// </summary>
			internal static string SafeFormat(string message, params object[] args)
			{
				try { return String.Format(resourceCulture, message, args); }
				catch { return (message ?? String.Empty); }
			}

			/// <summary>
			/// Writes hResult as eight lowercase hex digits into a fixed help-link template: 255
			/// becomes 000000ff. A negative code such as -1 becomes ffffffff, because hex
			/// formatting of an int uses its two's-complement bits.
			/// </summary>
			internal static string HelpLinkFormat(int hResult, string typeName)
			{
				return SafeFormat("http://my.errorhelp.example/HResult/{0:x8}", hResult, typeName);
			}

			/// <summary>
			/// The key is the full text "HttpResponseException(int ErrorNumber, string
			/// Description)", not the property name, so renaming the property leaves the lookup
			/// unchanged. Pairs with offset 0.
			/// </summary>
			public static string HttpResponseException_int_ErrorNumber__string_Description_ {
				get {
					return ResourceManager.GetString("HttpResponseException(int ErrorNumber, string Description)", resourceCulture);
				}
			}

			/// <summary>
			/// Key has no "Exception" suffix, matching its type at offset 1 (hResult -519962622).
			/// </summary>
			public static string InvalidStickyNoteMode {
				get {
					return ResourceManager.GetString("InvalidStickyNoteMode", resourceCulture);
				}
			}

			/// <summary>
			/// Pairs with offset 2, hResult -519962621.
			/// </summary>
			public static string NullDocumentId {
				get {
					return ResourceManager.GetString("NullDocumentId", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 3, hResult -519962620.
			/// </summary>
			public static string NullStickyNoteId {
				get {
					return ResourceManager.GetString("NullStickyNoteId", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 4, hResult -519962619.
			/// </summary>
			public static string NullViewContextReference {
				get {
					return ResourceManager.GetString("NullViewContextReference", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 5, hResult -519962618; this key also lacks the suffix.
			/// </summary>
			public static string SummaryInfoNotAvailable {
				get {
					return ResourceManager.GetString("SummaryInfoNotAvailable", resourceCulture);
				}
			}

			/// <summary>
			/// Pairs with offset 6, the first key ending in "Exception".
			/// </summary>
			public static string AccountNotFoundException {
				get {
					return ResourceManager.GetString("AccountNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 7 in TryCreateException.
			/// </summary>
			public static string SimpleViewAccessDeniedException {
				get {
					return ResourceManager.GetString("SimpleViewAccessDeniedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 8, hResult -519962615.
			/// </summary>
			public static string DateNotValidException {
				get {
					return ResourceManager.GetString("DateNotValidException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 9 pairs with this key.
			/// </summary>
			public static string EmailsOutOfBoundException {
				get {
					return ResourceManager.GetString("EmailsOutOfBoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 10, hResult -519962613.
			/// </summary>
			public static string MalformedEmailException {
				get {
					return ResourceManager.GetString("MalformedEmailException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 11.
			/// </summary>
			public static string NoEmailSpecifiedException {
				get {
					return ResourceManager.GetString("NoEmailSpecifiedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 12, hResult -519962611.
			/// </summary>
			public static string DataFormatException {
				get {
					return ResourceManager.GetString("DataFormatException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 13 pairs with this key.
			/// </summary>
			public static string InvalidQueryStringException {
				get {
					return ResourceManager.GetString("InvalidQueryStringException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 14, hResult -519962609.
			/// </summary>
			public static string InvalidStateTransitionException {
				get {
					return ResourceManager.GetString("InvalidStateTransitionException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 15; offset 144 has a separate key for the version variant.
			/// </summary>
			public static string DownloadFailedException {
				get {
					return ResourceManager.GetString("DownloadFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 16, hResult -519962607.
			/// </summary>
			public static string StreamIsOpenException {
				get {
					return ResourceManager.GetString("StreamIsOpenException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 17 in the switch.
			/// </summary>
			public static string ASPNetStateNotAvailableException {
				get {
					return ResourceManager.GetString("ASPNetStateNotAvailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 18, hResult -519962605.
			/// </summary>
			public static string ContentEncodingNotSupportedException {
				get {
					return ResourceManager.GetString("ContentEncodingNotSupportedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 19, hResult -519962604, the worked example in TryCreateException.
			/// </summary>
			public static string DocumentNotFoundException {
				get {
					return ResourceManager.GetString("DocumentNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 20.
			/// </summary>
			public static string FileExceedsMaxLimitException {
				get {
					return ResourceManager.GetString("FileExceedsMaxLimitException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 21, hResult -519962602.
			/// </summary>
			public static string InvalidContentException {
				get {
					return ResourceManager.GetString("InvalidContentException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 22 pairs with this key.
			/// </summary>
			public static string InvalidDocumentException {
				get {
					return ResourceManager.GetString("InvalidDocumentException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 23, hResult -519962600.
			/// </summary>
			public static string InvalidUploadIdException {
				get {
					return ResourceManager.GetString("InvalidUploadIdException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 24.
			/// </summary>
			public static string ServerReplyFailureException {
				get {
					return ResourceManager.GetString("ServerReplyFailureException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 25, hResult -519962598.
			/// </summary>
			public static string UnableToCreateException {
				get {
					return ResourceManager.GetString("UnableToCreateException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 26.
			/// </summary>
			public static string WebUploadFailedException {
				get {
					return ResourceManager.GetString("WebUploadFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 27. This is a different key from InvalidPasswordException at offset 63, so
			/// the two can hold different text.
			/// </summary>
			public static string InvalidPassword {
				get {
					return ResourceManager.GetString("InvalidPassword", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 28, hResult -519962595.
			/// </summary>
			public static string InvalidPermissionsException {
				get {
					return ResourceManager.GetString("InvalidPermissionsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 29.
			/// </summary>
			public static string ItemIsExpiredException {
				get {
					return ResourceManager.GetString("ItemIsExpiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 30, hResult -519962593; no "Exception" suffix in the key.
			/// </summary>
			public static string UserAccountActivated {
				get {
					return ResourceManager.GetString("UserAccountActivated", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 31, also without the suffix.
			/// </summary>
			public static string UserNotActive {
				get {
					return ResourceManager.GetString("UserNotActive", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 32, hResult -519962591.
			/// </summary>
			public static string UserNotActiveAndExpired {
				get {
					return ResourceManager.GetString("UserNotActiveAndExpired", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 33.
			/// </summary>
			public static string FailedToStoreDocumentException {
				get {
					return ResourceManager.GetString("FailedToStoreDocumentException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 34, hResult -519962589.
			/// </summary>
			public static string RelativeURINotSupportedException {
				get {
					return ResourceManager.GetString("RelativeURINotSupportedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 35 pairs with this key.
			/// </summary>
			public static string ServerDoesNotExistException {
				get {
					return ResourceManager.GetString("ServerDoesNotExistException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 36.
			/// </summary>
			public static string UnknownOperationException {
				get {
					return ResourceManager.GetString("UnknownOperationException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 37, hResult -519962586.
			/// </summary>
			public static string VolumeDoesNotExistException {
				get {
					return ResourceManager.GetString("VolumeDoesNotExistException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 38.
			/// </summary>
			public static string WebExecuteException {
				get {
					return ResourceManager.GetString("WebExecuteException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 39, hResult -519962584.
			/// </summary>
			public static string XmlReaderContentException {
				get {
					return ResourceManager.GetString("XmlReaderContentException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 40; offset 106 has a separate plural key.
			/// </summary>
			public static string CorruptDocumentException {
				get {
					return ResourceManager.GetString("CorruptDocumentException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 41, hResult -519962582.
			/// </summary>
			public static string DatabaseException {
				get {
					return ResourceManager.GetString("DatabaseException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 42.
			/// </summary>
			public static string InvalidDateFormatException {
				get {
					return ResourceManager.GetString("InvalidDateFormatException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 43, hResult -519962580.
			/// </summary>
			public static string InvalidLockStateException {
				get {
					return ResourceManager.GetString("InvalidLockStateException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 44.
			/// </summary>
			public static string InvalidAccountNumberException {
				get {
					return ResourceManager.GetString("InvalidAccountNumberException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 45, hResult -519962578.
			/// </summary>
			public static string InvalidGroupException {
				get {
					return ResourceManager.GetString("InvalidGroupException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 46.
			/// </summary>
			public static string InvalidNotificationFormatException {
				get {
					return ResourceManager.GetString("InvalidNotificationFormatException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 47, hResult -519962576.
			/// </summary>
			public static string MailMergePropertyCannotBeEmptyException {
				get {
					return ResourceManager.GetString("MailMergePropertyCannotBeEmptyException", resourceCulture);
				}
			}

			/// <summary>
			/// The key keeps the spelling of its type name exactly, since lookups match the key
			/// text; offset 48.
			/// </summary>
			public static string UnknownNotifiicationArgumentException {
				get {
					return ResourceManager.GetString("UnknownNotifiicationArgumentException", resourceCulture);
				}
			}

			/// <summary>
			/// Spelled to match its type at offset 49; changing either spelling breaks the pairing
			/// by name.
			/// </summary>
			public static string BadInvitiationPasswordException {
				get {
					return ResourceManager.GetString("BadInvitiationPasswordException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 50, hResult -519962573.
			/// </summary>
			public static string BillingPlanIsNotActiveException {
				get {
					return ResourceManager.GetString("BillingPlanIsNotActiveException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 51.
			/// </summary>
			public static string BonusPackNotFoundException {
				get {
					return ResourceManager.GetString("BonusPackNotFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 52, hResult -519962571.
			/// </summary>
			public static string CannotDowngradeDiskspaceExceededException {
				get {
					return ResourceManager.GetString("CannotDowngradeDiskspaceExceededException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 53.
			/// </summary>
			public static string CannotDowngradePlanException {
				get {
					return ResourceManager.GetString("CannotDowngradePlanException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 54, hResult -519962569.
			/// </summary>
			public static string CannotDowngradeWithBonusPlansException {
				get {
					return ResourceManager.GetString("CannotDowngradeWithBonusPlansException", resourceCulture);
				}
			}

			/// <summary>
			/// The key starts with "CanNot" exactly as its type at offset 55 does.
			/// </summary>
			public static string CanNotRemoveBonusPackException {
				get {
					return ResourceManager.GetString("CanNotRemoveBonusPackException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 56, hResult -519962567.
			/// </summary>
			public static string CannotRemoveLastAdminException {
				get {
					return ResourceManager.GetString("CannotRemoveLastAdminException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 57.
			/// </summary>
			public static string CannotRemoveLastUserException {
				get {
					return ResourceManager.GetString("CannotRemoveLastUserException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 58, hResult -519962565.
			/// </summary>
			public static string CannotRemoveYourselfAdminException {
				get {
					return ResourceManager.GetString("CannotRemoveYourselfAdminException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 59, hResult -519962564.
			/// </summary>
			public static string CannotRemoveYourselfException {
				get {
					return ResourceManager.GetString("CannotRemoveYourselfException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 60.
			/// </summary>
			public static string CannotUpgradePlanException {
				get {
					return ResourceManager.GetString("CannotUpgradePlanException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 61, hResult -519962562.
			/// </summary>
			public static string CreditCardInformationRequiredException {
				get {
					return ResourceManager.GetString("CreditCardInformationRequiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 62.
			/// </summary>
			public static string DocumentCountTooLargeException {
				get {
					return ResourceManager.GetString("DocumentCountTooLargeException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 63, hResult -519962560. Distinct from the InvalidPassword key at offset 27.
			/// </summary>
			public static string InvalidPasswordException {
				get {
					return ResourceManager.GetString("InvalidPasswordException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 64.
			/// </summary>
			public static string NoResultsException {
				get {
					return ResourceManager.GetString("NoResultsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 65, hResult -519962558.
			/// </summary>
			public static string NotEnoughDiskSpaceForUpgradeException {
				get {
					return ResourceManager.GetString("NotEnoughDiskSpaceForUpgradeException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 66.
			/// </summary>
			public static string OnlyOneFreeAccountAllowedPerAccountException {
				get {
					return ResourceManager.GetString("OnlyOneFreeAccountAllowedPerAccountException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 67, hResult -519962556.
			/// </summary>
			public static string PaginationNotSupportException {
				get {
					return ResourceManager.GetString("PaginationNotSupportException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 68.
			/// </summary>
			public static string SmartAdvisorQualificationRequiredException {
				get {
					return ResourceManager.GetString("SmartAdvisorQualificationRequiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 69, hResult -519962554.
			/// </summary>
			public static string TooManyInvitedMembersException {
				get {
					return ResourceManager.GetString("TooManyInvitedMembersException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 70.
			/// </summary>
			public static string TooManyPendingInvitesException {
				get {
					return ResourceManager.GetString("TooManyPendingInvitesException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 71, hResult -519962552.
			/// </summary>
			public static string UnknownDocumentTypeException {
				get {
					return ResourceManager.GetString("UnknownDocumentTypeException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 72.
			/// </summary>
			public static string UploadWillExceedLimitException {
				get {
					return ResourceManager.GetString("UploadWillExceedLimitException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 73. This is separate from UserAlreadyAMemberException at offset 139.
			/// </summary>
			public static string UserAlreadyAMemberOfAccountException {
				get {
					return ResourceManager.GetString("UserAlreadyAMemberOfAccountException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 74, hResult -519962549.
			/// </summary>
			public static string UserAlreadyHoldsFreeAccountException {
				get {
					return ResourceManager.GetString("UserAlreadyHoldsFreeAccountException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 75.
			/// </summary>
			public static string UserInvitationAlreadyProcessedException {
				get {
					return ResourceManager.GetString("UserInvitationAlreadyProcessedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 76, hResult -519962547.
			/// </summary>
			public static string UserInvitationExpiredException {
				get {
					return ResourceManager.GetString("UserInvitationExpiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 77.
			/// </summary>
			public static string OnlyAdminCanAccessException {
				get {
					return ResourceManager.GetString("OnlyAdminCanAccessException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 78, hResult -519962545.
			/// </summary>
			public static string UserLimitExceededException {
				get {
					return ResourceManager.GetString("UserLimitExceededException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 79.
			/// </summary>
			public static string SearchIndexNotAvailableException {
				get {
					return ResourceManager.GetString("SearchIndexNotAvailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 80, hResult -519962543.
			/// </summary>
			public static string InvalidOrderStatusException {
				get {
					return ResourceManager.GetString("InvalidOrderStatusException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 81.
			/// </summary>
			public static string ArchivesNotAvailableException {
				get {
					return ResourceManager.GetString("ArchivesNotAvailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 82, hResult -519962541.
			/// </summary>
			public static string SearchProcessingException {
				get {
					return ResourceManager.GetString("SearchProcessingException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 83.
			/// </summary>
			public static string UnsupportedGroupInInvitationException {
				get {
					return ResourceManager.GetString("UnsupportedGroupInInvitationException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 84, hResult -519962539.
			/// </summary>
			public static string AttemptToBillCustomerTwiceException {
				get {
					return ResourceManager.GetString("AttemptToBillCustomerTwiceException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 85.
			/// </summary>
			public static string CannotInviteFirmMembersAsClientsException {
				get {
					return ResourceManager.GetString("CannotInviteFirmMembersAsClientsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 86, hResult -519962537.
			/// </summary>
			public static string UpgradeBKException {
				get {
					return ResourceManager.GetString("UpgradeBKException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 87.
			/// </summary>
			public static string DestinationVaultException {
				get {
					return ResourceManager.GetString("DestinationVaultException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 88, hResult -519962535.
			/// </summary>
			public static string CannotAddBonusPackException {
				get {
					return ResourceManager.GetString("CannotAddBonusPackException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 89.
			/// </summary>
			public static string GuestsCannotBeVaultManagerException {
				get {
					return ResourceManager.GetString("GuestsCannotBeVaultManagerException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 90, hResult -519962533.
			/// </summary>
			public static string EmptyWhereClauseException {
				get {
					return ResourceManager.GetString("EmptyWhereClauseException", resourceCulture);
				}
			}

			/// <summary>
			/// The key matches its type's spelling exactly; offset 91.
			/// </summary>
			public static string InvalidTrasactionStateException {
				get {
					return ResourceManager.GetString("InvalidTrasactionStateException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 92, hResult -519962531.
			/// </summary>
			public static string TransactionSpansMultipleDBException {
				get {
					return ResourceManager.GetString("TransactionSpansMultipleDBException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 93.
			/// </summary>
			public static string CorruptFileDetectedException {
				get {
					return ResourceManager.GetString("CorruptFileDetectedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 94, hResult -519962529.
			/// </summary>
			public static string CouldNotConnectToReportingServerException {
				get {
					return ResourceManager.GetString("CouldNotConnectToReportingServerException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 95.
			/// </summary>
			public static string CouldNotUnlockChilkatException {
				get {
					return ResourceManager.GetString("CouldNotUnlockChilkatException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 96, hResult -519962527.
			/// </summary>
			public static string InvalidMediaIdFoundException {
				get {
					return ResourceManager.GetString("InvalidMediaIdFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 97.
			/// </summary>
			public static string InvalidMediaLocationException {
				get {
					return ResourceManager.GetString("InvalidMediaLocationException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 98, hResult -519962525.
			/// </summary>
			public static string NoMediaLocationFoundException {
				get {
					return ResourceManager.GetString("NoMediaLocationFoundException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 99.
			/// </summary>
			public static string OnlyOneStreamPerFileException {
				get {
					return ResourceManager.GetString("OnlyOneStreamPerFileException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 100, hResult -519962523.
			/// </summary>
			public static string CreateMonthlyInvoicingAlreadyRanException {
				get {
					return ResourceManager.GetString("CreateMonthlyInvoicingAlreadyRanException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 101.
			/// </summary>
			public static string FoundNewInvoiceFromPreviousTimePeriodException {
				get {
					return ResourceManager.GetString("FoundNewInvoiceFromPreviousTimePeriodException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 102, hResult -519962521.
			/// </summary>
			public static string InvoiceAmountsChangedInTimePeriodException {
				get {
					return ResourceManager.GetString("InvoiceAmountsChangedInTimePeriodException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 103.
			/// </summary>
			public static string UnzipFailedException {
				get {
					return ResourceManager.GetString("UnzipFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 104, hResult -519962519.
			/// </summary>
			public static string ZipFailedException {
				get {
					return ResourceManager.GetString("ZipFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 105.
			/// </summary>
			public static string MissingBackupFileException {
				get {
					return ResourceManager.GetString("MissingBackupFileException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 106. The plural key is separate from CorruptDocumentException at offset 40.
			/// </summary>
			public static string OneOrMoreCorruptDocumentsException {
				get {
					return ResourceManager.GetString("OneOrMoreCorruptDocumentsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 107.
			/// </summary>
			public static string TooManyMediaOfTypeException {
				get {
					return ResourceManager.GetString("TooManyMediaOfTypeException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 108, hResult -519962515.
			/// </summary>
			public static string DatabaseConnectionRequiredException {
				get {
					return ResourceManager.GetString("DatabaseConnectionRequiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 109.
			/// </summary>
			public static string InvalidMediaTypeTransitionException {
				get {
					return ResourceManager.GetString("InvalidMediaTypeTransitionException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 110, hResult -519962513.
			/// </summary>
			public static string MediaGenerationExistsException {
				get {
					return ResourceManager.GetString("MediaGenerationExistsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 111.
			/// </summary>
			public static string IncorrectMediaGenerationException {
				get {
					return ResourceManager.GetString("IncorrectMediaGenerationException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 112, hResult -519962511.
			/// </summary>
			public static string ProgramFailedException {
				get {
					return ResourceManager.GetString("ProgramFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 113.
			/// </summary>
			public static string SlaveNotReplicatingDataException {
				get {
					return ResourceManager.GetString("SlaveNotReplicatingDataException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 114, hResult -519962509.
			/// </summary>
			public static string VersionMismatchException {
				get {
					return ResourceManager.GetString("VersionMismatchException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 115.
			/// </summary>
			public static string BackupOrRestoreOperationFailedException {
				get {
					return ResourceManager.GetString("BackupOrRestoreOperationFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 116, hResult -519962507.
			/// </summary>
			public static string ActivityNotFoundOrLockedException {
				get {
					return ResourceManager.GetString("ActivityNotFoundOrLockedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 117.
			/// </summary>
			public static string DocumentAlreadyCompleteException {
				get {
					return ResourceManager.GetString("DocumentAlreadyCompleteException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 118, hResult -519962505.
			/// </summary>
			public static string DocumentVersionSyncException {
				get {
					return ResourceManager.GetString("DocumentVersionSyncException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 119.
			/// </summary>
			public static string InvalidDocumentChunkException {
				get {
					return ResourceManager.GetString("InvalidDocumentChunkException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 120, hResult -519962503.
			/// </summary>
			public static string InvalidSchemaRevisionException {
				get {
					return ResourceManager.GetString("InvalidSchemaRevisionException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 121.
			/// </summary>
			public static string ActivityMustBeLockedException {
				get {
					return ResourceManager.GetString("ActivityMustBeLockedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 122, hResult -519962501.
			/// </summary>
			public static string CancelWorkflowActivityException {
				get {
					return ResourceManager.GetString("CancelWorkflowActivityException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 123.
			/// </summary>
			public static string CouldNotRetrieveReportingConsumeDateException {
				get {
					return ResourceManager.GetString("CouldNotRetrieveReportingConsumeDateException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 124, hResult -519962499.
			/// </summary>
			public static string InvalidAuthorizeNetResponseException {
				get {
					return ResourceManager.GetString("InvalidAuthorizeNetResponseException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 125.
			/// </summary>
			public static string WorkflowExecutionFailedException {
				get {
					return ResourceManager.GetString("WorkflowExecutionFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 126 is the last offset before the first gap at 127 and 128.
			/// </summary>
			public static string WorkflowNotAvailableException {
				get {
					return ResourceManager.GetString("WorkflowNotAvailableException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 129, hResult -519962494, the first case after that gap.
			/// </summary>
			public static string HealthCheckFailedException {
				get {
					return ResourceManager.GetString("HealthCheckFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 131; offset 130 has no case.
			/// </summary>
			public static string ProvisionModelHasErrorsException {
				get {
					return ResourceManager.GetString("ProvisionModelHasErrorsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 132, hResult -519962491.
			/// </summary>
			public static string CannotUpgradeAppContextException {
				get {
					return ResourceManager.GetString("CannotUpgradeAppContextException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 133.
			/// </summary>
			public static string NotAccountBaseGroupException {
				get {
					return ResourceManager.GetString("NotAccountBaseGroupException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 134; offset 135 has no case.
			/// </summary>
			public static string CannotRemovePrimaryContactFromAdministratorsException {
				get {
					return ResourceManager.GetString("CannotRemovePrimaryContactFromAdministratorsException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 136, hResult -519962487.
			/// </summary>
			public static string HttpClientDisconnectedException {
				get {
					return ResourceManager.GetString("HttpClientDisconnectedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 137.
			/// </summary>
			public static string UserRequestedActivationLinkButIsExpiredException {
				get {
					return ResourceManager.GetString("UserRequestedActivationLinkButIsExpiredException", resourceCulture);
				}
			}

			/// <summary>
			/// Pairs with offset 139 but sits before the property for offset 138. Property order
			/// has no effect on lookups.
			/// </summary>
			public static string UserAlreadyAMemberException {
				get {
					return ResourceManager.GetString("UserAlreadyAMemberException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 138, hResult -519962485.
			/// </summary>
			public static string SearchNotSupportedHereException {
				get {
					return ResourceManager.GetString("SearchNotSupportedHereException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 144, listed ahead of offsets 140, 142 and 143.
			/// </summary>
			public static string DownloadVersionFailedException {
				get {
					return ResourceManager.GetString("DownloadVersionFailedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 140; offset 141 has no case.
			/// </summary>
			public static string DocumentProcessingException {
				get {
					return ResourceManager.GetString("DocumentProcessingException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 143, listed before its neighbour at 142.
			/// </summary>
			public static string AliasAttachedToDifferentCompanyException {
				get {
					return ResourceManager.GetString("AliasAttachedToDifferentCompanyException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 142, hResult -519962481.
			/// </summary>
			public static string CompanyAlreadyHasAnAliasOfThisTypeException {
				get {
					return ResourceManager.GetString("CompanyAlreadyHasAnAliasOfThisTypeException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 146; offset 145 has no case.
			/// </summary>
			public static string ActivityLogModifiedException {
				get {
					return ResourceManager.GetString("ActivityLogModifiedException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 147.
			/// </summary>
			public static string InvalidDestinationException {
				get {
					return ResourceManager.GetString("InvalidDestinationException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 148, hResult -519962475.
			/// </summary>
			public static string AccessControlMaxLengthExceededException {
				get {
					return ResourceManager.GetString("AccessControlMaxLengthExceededException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 149.
			/// </summary>
			public static string LicenseException {
				get {
					return ResourceManager.GetString("LicenseException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 150, hResult -519962473.
			/// </summary>
			public static string UpdateConstraintViolationException {
				get {
					return ResourceManager.GetString("UpdateConstraintViolationException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 151.
			/// </summary>
			public static string MissingIdException {
				get {
					return ResourceManager.GetString("MissingIdException", resourceCulture);
				}
			}

			/// <summary>
			/// Offset 152, hResult -519962471, the highest code TryCreateException maps.
			/// </summary>
			public static string ConflictingEntityReferencesException {
				get {
					return ResourceManager.GetString("ConflictingEntityReferencesException", resourceCulture);
				}
			}
		}
	}
}
