namespace BelnoRen.Client
{
    using System;                   // Exception
    using System.Runtime.Serialization;
    using System.Diagnostics;       // DebuggerNonUserCode
    using System.CodeDom.Compiler;  // GeneratedCodeAttribute
    using static BelnoRen.Client.Client;
    
    /// <summary>
	/// The folder has changed. Please do the move again.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class MoveDocumentFailedException : BelnoRenException
    {
        internal MoveDocumentFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new MoveDocumentFailedException(null, hResult, message);
        }

        MoveDocumentFailedException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public MoveDocumentFailedException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="MoveDocumentFailedException"/> class.
		/// </summary>
		public MoveDocumentFailedException(object _0, Exception innerException)
			: this(innerException, -519897087, ExceptionStrings.SafeFormat(ExceptionStrings.MoveDocumentFailedException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199297, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw MoveDocumentFailedException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new MoveDocumentFailedException(_0); }
    }

    /// <summary>
	/// Could not delete partially downloaded update file at {0}.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class CouldNotDeleteCorruptedUpdateFileException : BelnoRenException
    {
        internal CouldNotDeleteCorruptedUpdateFileException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new CouldNotDeleteCorruptedUpdateFileException(null, hResult, message);
        }

        CouldNotDeleteCorruptedUpdateFileException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public CouldNotDeleteCorruptedUpdateFileException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="CouldNotDeleteCorruptedUpdateFileException"/> class.
		/// </summary>
		public CouldNotDeleteCorruptedUpdateFileException(object _0, Exception innerException)
			: this(innerException, -519897086, ExceptionStrings.SafeFormat(ExceptionStrings.CouldNotDeleteCorruptedUpdateFileException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199298, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw CouldNotDeleteCorruptedUpdateFileException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new CouldNotDeleteCorruptedUpdateFileException(_0); }
    }

    /// <summary>
	/// Failed to download the latest update package
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class UpdatePackageDownloadFailedException : BelnoRenException
    {
        internal UpdatePackageDownloadFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new UpdatePackageDownloadFailedException(null, hResult, message);
        }

        UpdatePackageDownloadFailedException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="UpdatePackageDownloadFailedException"/> class.
		/// </summary>
		public UpdatePackageDownloadFailedException()
			: this(null, -519897085, ExceptionStrings.UpdatePackageDownloadFailedException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="UpdatePackageDownloadFailedException"/> class.
		/// </summary>
		public UpdatePackageDownloadFailedException(Exception innerException)
			: this(innerException, -519897085, ExceptionStrings.UpdatePackageDownloadFailedException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199299, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw UpdatePackageDownloadFailedException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new UpdatePackageDownloadFailedException(); }
    }

    /// <summary>
	/// Downloaded update package does not match the checksum on the server, please try again.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class UpdatePackagesIsCorruptedException : BelnoRenException
    {
        internal UpdatePackagesIsCorruptedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new UpdatePackagesIsCorruptedException(null, hResult, message);
        }

        UpdatePackagesIsCorruptedException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="UpdatePackagesIsCorruptedException"/> class.
		/// </summary>
		public UpdatePackagesIsCorruptedException()
			: this(null, -519897084, ExceptionStrings.UpdatePackagesIsCorruptedException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="UpdatePackagesIsCorruptedException"/> class.
		/// </summary>
		public UpdatePackagesIsCorruptedException(Exception innerException)
			: this(innerException, -519897084, ExceptionStrings.UpdatePackagesIsCorruptedException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199300, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw UpdatePackagesIsCorruptedException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new UpdatePackagesIsCorruptedException(); }
    }

    /// <summary>
	/// Unable to upload file at {0}.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class CreateUploadFailedException : BelnoRenException
    {
        internal CreateUploadFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new CreateUploadFailedException(null, hResult, message);
        }

        CreateUploadFailedException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public CreateUploadFailedException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="CreateUploadFailedException"/> class.
		/// </summary>
		public CreateUploadFailedException(object _0, Exception innerException)
			: this(innerException, -519897082, ExceptionStrings.SafeFormat(ExceptionStrings.CreateUploadFailedException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199302, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw CreateUploadFailedException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new CreateUploadFailedException(_0); }
    }

    /// <summary>
	/// The drive {0} is already in use; please select a different drive.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class DriveAlreadyInUseException : BelnoRenException
    {
        internal DriveAlreadyInUseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new DriveAlreadyInUseException(null, hResult, message);
        }

        DriveAlreadyInUseException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public DriveAlreadyInUseException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="DriveAlreadyInUseException"/> class.
		/// </summary>
		public DriveAlreadyInUseException(object _0, Exception innerException)
			: this(innerException, -519897081, ExceptionStrings.SafeFormat(ExceptionStrings.DriveAlreadyInUseException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199303, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw DriveAlreadyInUseException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new DriveAlreadyInUseException(_0); }
    }

    /// <summary>
	/// Manifest file {0} could not be opened.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class CouldNotOpenManifestException : BelnoRenException
    {
        internal CouldNotOpenManifestException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new CouldNotOpenManifestException(null, hResult, message);
        }

        CouldNotOpenManifestException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public CouldNotOpenManifestException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="CouldNotOpenManifestException"/> class.
		/// </summary>
		public CouldNotOpenManifestException(object _0, Exception innerException)
			: this(innerException, -519897080, ExceptionStrings.SafeFormat(ExceptionStrings.CouldNotOpenManifestException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199304, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw CouldNotOpenManifestException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new CouldNotOpenManifestException(_0); }
    }

    /// <summary>
	/// Could not transition to and from states
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class BadStateTransitionException : BelnoRenException
    {
        internal BadStateTransitionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new BadStateTransitionException(null, hResult, message);
        }

        BadStateTransitionException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="BadStateTransitionException"/> class.
		/// </summary>
		public BadStateTransitionException()
			: this(null, -519897079, ExceptionStrings.BadStateTransitionException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="BadStateTransitionException"/> class.
		/// </summary>
		public BadStateTransitionException(Exception innerException)
			: this(innerException, -519897079, ExceptionStrings.BadStateTransitionException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199305, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw BadStateTransitionException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new BadStateTransitionException(); }
    }

    /// <summary>
	/// Could not attach to the QuickBooks DLL. QuickBooks must be installed.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class CouldNotAttachToQuickBooksException : BelnoRenException
    {
        internal CouldNotAttachToQuickBooksException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new CouldNotAttachToQuickBooksException(null, hResult, message);
        }

        CouldNotAttachToQuickBooksException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="CouldNotAttachToQuickBooksException"/> class.
		/// </summary>
		public CouldNotAttachToQuickBooksException()
			: this(null, -519897078, ExceptionStrings.CouldNotAttachToQuickBooksException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="CouldNotAttachToQuickBooksException"/> class.
		/// </summary>
		public CouldNotAttachToQuickBooksException(Exception innerException)
			: this(innerException, -519897078, ExceptionStrings.CouldNotAttachToQuickBooksException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199306, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw CouldNotAttachToQuickBooksException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new CouldNotAttachToQuickBooksException(); }
    }

    /// <summary>
	/// Directory {0} does not exist.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class DirectoryDoesNotExistException : BelnoRenException
    {
        internal DirectoryDoesNotExistException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new DirectoryDoesNotExistException(null, hResult, message);
        }

        DirectoryDoesNotExistException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public DirectoryDoesNotExistException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="DirectoryDoesNotExistException"/> class.
		/// </summary>
		public DirectoryDoesNotExistException(object _0, Exception innerException)
			: this(innerException, -519897077, ExceptionStrings.SafeFormat(ExceptionStrings.DirectoryDoesNotExistException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199307, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw DirectoryDoesNotExistException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new DirectoryDoesNotExistException(_0); }
    }

    /// <summary>
	/// Must specify absolute paths for the directories.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class DirectoryIsRelativeException : BelnoRenException
    {
        internal DirectoryIsRelativeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new DirectoryIsRelativeException(null, hResult, message);
        }

        DirectoryIsRelativeException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="DirectoryIsRelativeException"/> class.
		/// </summary>
		public DirectoryIsRelativeException()
			: this(null, -519897076, ExceptionStrings.DirectoryIsRelativeException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="DirectoryIsRelativeException"/> class.
		/// </summary>
		public DirectoryIsRelativeException(Exception innerException)
			: this(innerException, -519897076, ExceptionStrings.DirectoryIsRelativeException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199308, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw DirectoryIsRelativeException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new DirectoryIsRelativeException(); }
    }

    /// <summary>
	/// Selected directory doesn't contain a .QBW file.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class QBWFileRequiredException : BelnoRenException
    {
        internal QBWFileRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new QBWFileRequiredException(null, hResult, message);
        }

        QBWFileRequiredException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="QBWFileRequiredException"/> class.
		/// </summary>
		public QBWFileRequiredException()
			: this(null, -519897075, ExceptionStrings.QBWFileRequiredException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="QBWFileRequiredException"/> class.
		/// </summary>
		public QBWFileRequiredException(Exception innerException)
			: this(innerException, -519897075, ExceptionStrings.QBWFileRequiredException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199309, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw QBWFileRequiredException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new QBWFileRequiredException(); }
    }

    /// <summary>
	/// Failed to download file from the server, please try again.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class RestoreFailedDownloadException : BelnoRenException
    {
        internal RestoreFailedDownloadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new RestoreFailedDownloadException(null, hResult, message);
        }

        RestoreFailedDownloadException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="RestoreFailedDownloadException"/> class.
		/// </summary>
		public RestoreFailedDownloadException()
			: this(null, -519897074, ExceptionStrings.RestoreFailedDownloadException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="RestoreFailedDownloadException"/> class.
		/// </summary>
		public RestoreFailedDownloadException(Exception innerException)
			: this(innerException, -519897074, ExceptionStrings.RestoreFailedDownloadException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199310, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw RestoreFailedDownloadException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new RestoreFailedDownloadException(); }
    }

    /// <summary>
	/// Invalid rotation angle {0}
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class InvalidRotationAngleException : BelnoRenException
    {
        internal InvalidRotationAngleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new InvalidRotationAngleException(null, hResult, message);
        }

        InvalidRotationAngleException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

		public InvalidRotationAngleException(object _0) : this(_0, null) { }
        /// <summary>
		/// Initializes a new instance of the <see cref="InvalidRotationAngleException"/> class.
		/// </summary>
		public InvalidRotationAngleException(object _0, Exception innerException)
			: this(innerException, -519897073, ExceptionStrings.SafeFormat(ExceptionStrings.InvalidRotationAngleException, _0))
        {
            WriteEvent(_0);
        }

        void WriteEvent(object _0)
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199311, new[] { ExceptionStrings.SafeFormat("{0}", _0) }, this);
        }

        /// <summary>
        /// Assert that the condition is true or throw InvalidRotationAngleException.
        /// </summary>
        public static void Assert(bool condition, object _0) { if (!condition) throw new InvalidRotationAngleException(_0); }
    }

    /// <summary>
	/// The selected file is not a valid document.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class DocumentNotValidException : BelnoRenException
    {
        internal DocumentNotValidException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new DocumentNotValidException(null, hResult, message);
        }

        DocumentNotValidException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotValidException"/> class.
		/// </summary>
		public DocumentNotValidException()
			: this(null, -519897072, ExceptionStrings.DocumentNotValidException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="DocumentNotValidException"/> class.
		/// </summary>
		public DocumentNotValidException(Exception innerException)
			: this(innerException, -519897072, ExceptionStrings.DocumentNotValidException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199312, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw DocumentNotValidException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new DocumentNotValidException(); }
    }

    /// <summary>
	/// We are sorry but your local file is corrupted, please Restore this document from BelnoRen site.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class FileCorruptedException : BelnoRenException
    {
        internal FileCorruptedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new FileCorruptedException(null, hResult, message);
        }

        FileCorruptedException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="FileCorruptedException"/> class.
		/// </summary>
		public FileCorruptedException()
			: this(null, -519897071, ExceptionStrings.FileCorruptedException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="FileCorruptedException"/> class.
		/// </summary>
		public FileCorruptedException(Exception innerException)
			: this(innerException, -519897071, ExceptionStrings.FileCorruptedException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199313, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw FileCorruptedException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new FileCorruptedException(); }
    }

    /// <summary>
	/// One or more of the selected files is too big to upload. Please select smaller files to upload.
	/// </summary>
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerNonUserCode, DebuggerStepThrough]
    public sealed partial class FileTooBigException : BelnoRenException
    {
        internal FileTooBigException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        internal static Exception Create(int hResult, string message)
        {
            return new FileTooBigException(null, hResult, message);
        }

        FileTooBigException(Exception innerException, int hResult, string message)
            : base(message, innerException)
        {
            HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="FileTooBigException"/> class.
		/// </summary>
		public FileTooBigException()
			: this(null, -519897070, ExceptionStrings.FileTooBigException)
        {
            WriteEvent();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="FileTooBigException"/> class.
		/// </summary>
		public FileTooBigException(Exception innerException)
			: this(innerException, -519897070, ExceptionStrings.FileTooBigException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
Client.WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238199314, new string[0], this);
        }

        /// <summary>
        /// Assert that the condition is true or throw FileTooBigException.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) throw new FileTooBigException(); }
    }
}
