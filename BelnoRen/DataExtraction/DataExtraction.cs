/*
 * Turns this module's error and status conditions into localized messages and Windows event-log
 * entries, and maps numeric HResult codes back to typed exceptions. The DataExtraction class holds
 * a ResourceManager that is built on first use and an optional culture override, and every
 * resource lookup reads both. Its status methods write an event first and then return the
 * formatted text. Each exception class builds its message from those resource templates, stamps
 * its fixed HResult and a help link derived from it, and writes an Error event from its public
 * constructors. TryCreateException works in the other direction: it rebuilds an exception from a
 * code and a message through each class's Create method, and that path writes no event.
 */
namespace BelnoRen.DataExtraction
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.Serialization;

    using BelnoRen.Messages;

    /// <summary>
    /// The exceptions defined for Module 'DataExtraction'.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class DataExtraction
    {
        /// <summary>
        /// Cached manager for the module's resources. It stays null until the ResourceManager
        /// property is first read, and from then on the same instance serves every template lookup
        /// in the status methods and the exception classes.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture passed to every GetString call and to the message format calls. While it is
        /// null, ResourceManager resolves strings against the current thread's UI culture and
        /// string.Format uses the current culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        internal DataExtraction()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first read, not when the class loads. Later reads
                // return the stored instance, so each lookup after the first skips construction.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelnoRen.DataExtraction", typeof(DataExtraction).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            // Setting this changes the language of messages and exception texts built afterwards.
            // Strings already formatted keep their old language, because each template is fetched
            // only at the moment it is formatted.
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Rebuilds the typed exception that owns the given HResult. The caller's message text is
        /// kept as it is, and the localized template is not used. Each Create call goes through a
        /// private constructor, so no event is written, and HResult and HelpLink still match the
        /// code. For any code that is not listed, the method returns false and sets exception to
        /// null, which leaves the caller to choose some other exception.
        /// </summary>
        public static bool TryCreateException(int hResult, string message, out Exception exception)
        {
            // The int is reinterpreted as uint so the case labels can be written as their hex
            // values, which exceed int.MaxValue. For example, hResult -519700379 becomes
            // 0xE1060065 and selects NoOfficeConverterException. The unchecked cast also avoids an
            // overflow exception in a checked build.
            switch (unchecked((uint)hResult))
            {
                case 0xE1060065:
                    exception = NoOfficeConverterException.Create(hResult, message);
                    return true;
                case 0xE1060066:
                    exception = DocumentTypeNotSupportedException.Create(hResult, message);
                    return true;
                case 0xE1060067:
                    exception = ConfigurationException.Create(hResult, message);
                    return true;
                case 0xE1060068:
                    exception = ServiceNotAvailableException.Create(hResult, message);
                    return true;
                case 0xE1060069:
                    exception = InvalidInputException.Create(hResult, message);
                    return true;
                case 0xE106006A:
                    exception = InputFileMissingException.Create(hResult, message);
                    return true;
                case 0xE106006B:
                    exception = TextExtractionException.Create(hResult, message);
                    return true;
                case 0xE106006C:
                    exception = FileTypeConversionException.Create(hResult, message);
                    return true;
                case 0xE106006D:
                    exception = ExportImagesFailedException.Create(hResult, message);
                    return true;
                case 0xE106006E:
                    exception = InvalidPdfFileException.Create(hResult, message);
                    return true;
                case 0xE106006F:
                    exception = ExportTextTimeoutException.Create(hResult, message);
                    return true;
                case 0xE1060070:
                    exception = WorkerProcessNotRespondingException.Create(hResult, message);
                    return true;
                case 0xE1060071:
                    exception = WorkerProcessesBusyException.Create(hResult, message);
                    return true;
                case 0xE1060072:
                    exception = DirectoryMissingException.Create(hResult, message);
                    return true;
                case 0xE1060073:
                    exception = CacheStateException.Create(hResult, message);
                    return true;
                case 0xE1060074:
                    exception = DocumentImageExtractionException.Create(hResult, message);
                    return true;
                case 0xE1060075:
                    exception = ImageExtractionPendingException.Create(hResult, message);
                    return true;
                case 0xE1060076:
                    exception = WorkflowTerminatedException.Create(hResult, message);
                    return true;
            }

            // Codes that no case matches fall through to here. The out parameter must still be
            // assigned on this path, so it is set to null.
            exception = null;
            return false;
        }

        internal static readonly int EventFacilityId = 0x0106;

        /// <summary>
        /// Passed as the event category for every event this module writes, covering both the
        /// status methods and the exception constructors.
        /// </summary>
        internal static readonly int EventCategoryId = 0x0006;

        /// <summary>
        /// The log and source names are shared by every WriteEvent call in the module, so status
        /// entries and exception entries all appear under one source.
        /// </summary>
        internal static readonly string EventLogName = "BelnoRen";

        internal static readonly string EventSourceName = "BelnoRen";
        /// <summary>
        /// Forwards to the shared event-logging helper and discards any exception it throws. A
        /// logging failure therefore never escapes from a status method, and never escapes from an
        /// exception's constructor, where it would replace the exception being built.
        /// </summary>
        internal static void WriteEvent(string eventLog, string eventSource, int category, EventLogEntryType eventType, long eventId, object[] arguments, Exception error)
        {
            try
            {
                global::BelnoRen.Messages.EventLogging.WriteEvent(eventLog, eventSource, category, eventType, eventId, arguments, error);

            }
            catch { }
        }
        /// <summary>Value: Service '{0}' ({1}) started in version: {2}</summary>
        public static string ServiceStarted(object _0)
        {
            // The event receives only the first argument, rendered through string.Format, so a
            // null value becomes an empty string. Each status method has its own event ID and
            // entry type, which keeps its entries apart in the log.
            string[] arguments = new[] { string.Format("{0}", _0) }; WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Information, 1090912257, arguments, null);
            // The template has three placeholders but only one value is supplied, so {1} and {2}
            // are filled with empty strings. With the template from the summary and _0 =
            // "Extractor", the result is "Service 'Extractor' () started in version: ". If the
            // resource is missing, GetString returns null and string.Format throws
            // ArgumentNullException, after the event has already been written.
            return string.Format(resourceCulture, FormatStrings.ServiceStarted, _0, string.Empty, string.Empty);
        }

        /// <summary>Value: Service '{0}' ({1}) stopped.</summary>
        public static string ServiceStopped(object _0)
        {
            string[] arguments = new[] { string.Format("{0}", _0) }; WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Information, 1090912258, arguments, null);
            // Same pattern with two placeholders. {1} is supplied as an empty string so that the
            // template has a value for every index it names.
            return string.Format(resourceCulture, FormatStrings.ServiceStopped, _0, string.Empty);
        }

        /// <summary>Value: {0}</summary>
        public static string WriteError(object _0)
        {
            // Logged as an Error entry. With the summary's "{0}" template, the returned text
            // equals the single logged argument.
            string[] arguments = new[] { string.Format("{0}", _0) }; WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Error, 3238395909, arguments, null);
            return string.Format(resourceCulture, FormatStrings.WriteError, _0);
        }

        /// <summary>Value: {0}</summary>
        public static string WriteMessage(object _0)
        {
            // Same pattern as WriteError, but the entry is written at Information level with its
            // own event ID.
            string[] arguments = new[] { string.Format("{0}", _0) }; WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Information, 1090912259, arguments, null);
            return string.Format(resourceCulture, FormatStrings.WriteMessage, _0);
        }

        /// <summary>Value: {0}</summary>
        public static string WriteWarning(object _0)
        {
            // Same pattern again, with Warning as the entry type and a distinct event ID. The
            // returned text is the formatted value.
            string[] arguments = new[] { string.Format("{0}", _0) }; WriteEvent(EventLogName, EventSourceName, EventCategoryId, EventLogEntryType.Warning, 2164654084, arguments, null);
            return string.Format(resourceCulture, FormatStrings.WriteWarning, _0);
        }
        /// <summary>Format strings for the module.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
        public static class FormatStrings
        {
            /// <summary>Value: Service '{0}' ({1}) started in version: {2}</summary>
            public static string ServiceStarted
            {
                // Each template property fetches its string again on every read, so it always
                // follows the current Culture. A missing key yields null rather than throwing.
                get
                {
                    return ResourceManager.GetString("ServiceStarted", resourceCulture);
                }
            }

            /// <summary>Value: Service '{0}' ({1}) stopped.</summary>
            public static string ServiceStopped
            {
                get
                {
                    return ResourceManager.GetString("ServiceStopped", resourceCulture);
                }
            }

            /// <summary>Value: {0}</summary>
            public static string WriteError
            {
                get
                {
                    return ResourceManager.GetString("WriteError", resourceCulture);
                }
            }

            /// <summary>Value: {0}</summary>
            public static string WriteMessage
            {
                get
                {
                    return ResourceManager.GetString("WriteMessage", resourceCulture);
                }
            }

            /// <summary>Value: {0}</summary>
            public static string WriteWarning
            {
                get
                {
                    return ResourceManager.GetString("WriteWarning", resourceCulture);
                }
            }
        }
        /// <summary>Exception format strings for the module.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
        public static class ExceptionStrings
        {
            /// <summary>
            /// Formats an exception template without ever throwing, because a failure here would
            /// surface from inside an exception constructor. Any formatting error falls back to the
            /// unformatted template, or to an empty string when the template itself is null. For
            /// example, SafeFormat("{1}", "x") has no argument for index 1, fails, and returns
            /// "{1}" unchanged.
            /// </summary>
            internal static string SafeFormat(string message, params object[] args)
            {

                try { return string.Format(resourceCulture, message, args); }
                catch { return message ?? string.Empty; }
            }
            /// <summary>
            /// Builds an exception's HelpLink by formatting hResult as eight lowercase hex digits
            /// inside a fixed template. For unchecked((int)0xE1060065), the negative int is printed
            /// in two's-complement form and the inserted text is "e1060065".
            /// </summary>
            internal static string HelpLinkFormat(int hResult, string typeName)
            {

                return SafeFormat("http://my.belnoren.com/HResult/{0:x8}", hResult, typeName);
            }
            /// <summary>
            /// Exception templates are looked up by key on every read. Parameterless exceptions use
            /// the bare class name as the key, and the key must match the resource entry exactly,
            /// or null comes back.
            /// </summary>
            public static string NoOfficeConverterException
            {
                get
                {
                    return ResourceManager.GetString("NoOfficeConverterException", resourceCulture);
                }
            }

            public static string DocumentTypeNotSupportedException
            {
                get
                {
                    return ResourceManager.GetString("DocumentTypeNotSupportedException", resourceCulture);
                }
            }

            public static string ConfigurationException
            {
                get
                {
                    return ResourceManager.GetString("ConfigurationException", resourceCulture);
                }
            }

            public static string ServiceNotAvailableException
            {
                get
                {
                    return ResourceManager.GetString("ServiceNotAvailableException", resourceCulture);
                }
            }

            public static string InputFileMissingException_string_FileName_
            {
                get
                {
                    // This key is the full constructor signature text, spaces and parentheses
                    // included. It must match the resource entry character for character, and the
                    // property name spells the same text with underscores.
                    return ResourceManager.GetString("InputFileMissingException(string FileName)", resourceCulture);
                }
            }

            public static string InvalidInputException
            {
                get
                {
                    return ResourceManager.GetString("InvalidInputException", resourceCulture);
                }
            }

            public static string TextExtractionException
            {
                get
                {
                    return ResourceManager.GetString("TextExtractionException", resourceCulture);
                }
            }

            public static string FileTypeConversionException_string_FileType__string_FileName_
            {
                get
                {
                    // Template with two placeholders, filled through SafeFormat by
                    // FileTypeConversionException with the file type first and the file name
                    // second.
                    return ResourceManager.GetString("FileTypeConversionException(string FileType, string FileName)", resourceCulture);
                }
            }

            public static string ExportImagesFailedException_string_OutputText_
            {
                get
                {
                    return ResourceManager.GetString("ExportImagesFailedException(string OutputText)", resourceCulture);
                }
            }

            public static string InvalidPdfFileException_string_OutputText_
            {
                get
                {
                    return ResourceManager.GetString("InvalidPdfFileException(string OutputText)", resourceCulture);
                }
            }

            public static string ExportTextTimeoutException
            {
                get
                {
                    return ResourceManager.GetString("ExportTextTimeoutException", resourceCulture);
                }
            }

            public static string WorkerProcessNotRespondingException
            {
                get
                {
                    return ResourceManager.GetString("WorkerProcessNotRespondingException", resourceCulture);
                }
            }

            public static string WorkerProcessesBusyException
            {
                get
                {
                    return ResourceManager.GetString("WorkerProcessesBusyException", resourceCulture);
                }
            }

            public static string DirectoryMissingException_string_Directory_
            {
                get
                {
                    return ResourceManager.GetString("DirectoryMissingException(string Directory)", resourceCulture);
                }
            }

            public static string CacheStateException_string_EntryId__string_StatusExpected__string_StatusFound_
            {
                get
                {
                    // The key lists three parameters, and the resource entry must carry exactly
                    // this text, including the spaces after each comma.
                    return ResourceManager.GetString("CacheStateException(string EntryId, string StatusExpected, string StatusFound)", resourceCulture);
                }
            }

            public static string DocumentImageExtractionException
            {
                get
                {
                    return ResourceManager.GetString("DocumentImageExtractionException", resourceCulture);
                }
            }

            public static string ImageExtractionPendingException
            {
                get
                {
                    return ResourceManager.GetString("ImageExtractionPendingException", resourceCulture);
                }
            }

            public static string WorkflowTerminatedException_string_WorkflowType__Guid_WorkflowId__string_ExecutionResult__string_ErrorMessage__string_ItemDetails_
            {
                get
                {
                    // This key spans five parameters, one of them typed Guid in the signature
                    // text. A lookup whose key differs by even one character returns null.
                    return ResourceManager.GetString("WorkflowTerminatedException(string WorkflowType, Guid WorkflowId, string ExecutionResult, string ErrorMessage, string ItemDetails)", resourceCulture);
                }
            }

        }
    }

    /// <summary>The exception that is thrown when Cannot find a suitable OpenOffice.org to Microsoft Office Converter.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed class NoOfficeConverterException : BelnoRenException
    {
        /// <summary>
        /// Deserialization constructor. It writes no event, unlike the public constructors.
        /// </summary>
        internal NoOfficeConverterException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Called by TryCreateException with a ready-made message. It bypasses WriteEvent, so
        /// rebuilding an exception from a code adds no event-log entry.
        /// </summary>
        internal static System.Exception Create(int hResult, string message)
        {
            return new NoOfficeConverterException(null, hResult, message);
        }
        /// <summary>
        /// Every other constructor funnels through here. The base receives the message and the
        /// inner exception, then HResult is set to the given code and HelpLink is derived from it
        /// through HelpLinkFormat, so the two always agree.
        /// </summary>
        private NoOfficeConverterException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary> Value: Cannot find a suitable OpenOffice.org to Microsoft Office Converter. </summary>
        /// <remarks> Error: 0xE1060065 </remarks>
        public NoOfficeConverterException() : this(null, unchecked((int)0xE1060065), DataExtraction.ExceptionStrings.NoOfficeConverterException) { WriteEvent(); }
        /// <summary>
        /// Uses the same code and template as the parameterless form and keeps the given exception
        /// as InnerException. Both public forms write the event only after the object is fully
        /// built, so the entry can include this exception.
        /// </summary>
        public NoOfficeConverterException(System.Exception innerException) : this(innerException, unchecked((int)0xE1060065), DataExtraction.ExceptionStrings.NoOfficeConverterException) { WriteEvent(); }
        /// <summary>
        /// Writes an Error entry with no insertion strings and passes this exception as the error.
        /// It runs at construction time, so an instance that is created but never thrown is still
        /// logged.
        /// </summary>
        private void WriteEvent()
        {
            string[] arguments = new string[] { };
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396005, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition)
        {
            // Throws only when condition is false. A true condition returns without creating any
            // exception, so no event is written.
            if (condition == false) throw new NoOfficeConverterException();
        }
    }

    /// <summary>The exception that is thrown when The document format is not supported by the converter.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed class DocumentTypeNotSupportedException : BelnoRenException
    {
        /// <summary>
        /// Deserialization path. Like Create, it constructs the exception without writing to the
        /// event log.
        /// </summary>
        internal DocumentTypeNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new DocumentTypeNotSupportedException(null, hResult, message);
        }
        /// <summary>
        /// Same constructor funnel as the other exception classes. The public constructors pass
        /// code 0xE1060066, which TryCreateException maps back to this class.
        /// </summary>
        private DocumentTypeNotSupportedException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary> Value: The document format is not supported by the converter. </summary>
        /// <remarks> Error: 0xE1060066 </remarks>
        public DocumentTypeNotSupportedException() : this(null, unchecked((int)0xE1060066), DataExtraction.ExceptionStrings.DocumentTypeNotSupportedException) { WriteEvent(); }
        /// <summary>
        /// Wraps a lower-level failure while keeping this class's code and message. The inner
        /// exception travels with the logged entry because this exception is passed to the event
        /// writer.
        /// </summary>
        public DocumentTypeNotSupportedException(System.Exception innerException) : this(innerException, unchecked((int)0xE1060066), DataExtraction.ExceptionStrings.DocumentTypeNotSupportedException) { WriteEvent(); }
        private void WriteEvent()
        {
            string[] arguments = new string[] { };
            // Its event ID is distinct from those of the other exception classes, and its Error
            // entry carries no insertion strings.
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396006, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition)
        {
            // Parameterless assertion. On failure it throws a freshly built exception, which has
            // already written its event by the time the throw happens.
            if (condition == false) throw new DocumentTypeNotSupportedException();
        }
    }

    /// <summary>The exception that is thrown when There is a problem with the text and image extraction service configuration.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed partial class ConfigurationException : BelnoRenException
    {
        internal ConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new ConfigurationException(null, hResult, message);
        }
        /// <summary>
        /// Funnel for ConfigurationException. HResult becomes the given code and HelpLink is
        /// computed from it, whichever public constructor started the chain.
        /// </summary>
        private ConfigurationException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary>
        /// Convenience form with no inner exception. The detail object fills the template's {0}
        /// through SafeFormat, so a template that fails to format is used as it stands.
        /// </summary>
        public ConfigurationException(object _0) : this(_0, null) { }
        /// <summary> Value: There is a problem with the text and image extraction service configuration: {0}. </summary>
        /// <remarks> Error: 0xE1060067 </remarks>
        public ConfigurationException(object _0, System.Exception innerException) : this(innerException, unchecked((int)0xE1060067), DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.ConfigurationException, _0)) { WriteEvent(_0); }
        private void WriteEvent(object _0)
        {
            // The detail is rendered on its own with SafeFormat, so the event gets exactly one
            // insertion string and a null detail is logged as an empty string.
            string[] arguments = new string[] { DataExtraction.ExceptionStrings.SafeFormat("{0}", _0) };
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396007, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition, object _0)
        {
            // The detail argument is evaluated by the caller even when the condition holds. It is
            // formatted, and an event written, only when the condition is false.
            if (condition == false) throw new ConfigurationException(_0);
        }
    }

    /// <summary>The exception that is thrown when The Text and Image Extraction Service is not available.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed class ServiceNotAvailableException : BelnoRenException
    {
        internal ServiceNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new ServiceNotAvailableException(null, hResult, message);
        }
        /// <summary>
        /// Single funnel that stamps code and help link. The public constructors use 0xE1060068,
        /// and Create accepts whatever code TryCreateException passes it.
        /// </summary>
        private ServiceNotAvailableException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary> Value: The Text and Image Extraction Service is not available. </summary>
        /// <remarks> Error: 0xE1060068 </remarks>
        public ServiceNotAvailableException() : this(null, unchecked((int)0xE1060068), DataExtraction.ExceptionStrings.ServiceNotAvailableException) { WriteEvent(); }
        public ServiceNotAvailableException(System.Exception innerException) : this(innerException, unchecked((int)0xE1060068), DataExtraction.ExceptionStrings.ServiceNotAvailableException) { WriteEvent(); }
        private void WriteEvent()
        {
            string[] arguments = new string[] { };
            // No insertion strings are passed. The entry's detail comes from its event ID and from
            // this exception.
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396008, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition)
        {
            // Throws a new instance, and therefore logs an event, only when condition is false.
            if (condition == false) throw new ServiceNotAvailableException();
        }
    }

    /// <summary>The exception that is thrown when The input file does not exist.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed class InputFileMissingException : BelnoRenException
    {
        /// <summary>
        /// Deserialization constructor. It writes no event, so a deserialized instance does not add
        /// a log entry.
        /// </summary>
        internal InputFileMissingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new InputFileMissingException(null, hResult, message);
        }
        /// <summary>
        /// Shared funnel. The public constructors pass 0xE106006A, which TryCreateException maps
        /// back to this class. An instance built through Create has no FileName entry in Data, so
        /// FileName reads null.
        /// </summary>
        private InputFileMissingException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary>The data element 'FileName' forwarded from: 'FileName'</summary>
        public string FileName { get { return (this.Data["FileName"] as string); } }
        /// <summary> Value: The input file does not exist: {0}. </summary>
        /// <remarks> Error: 0xE106006A </remarks>
        public InputFileMissingException(string fileName) : this(null, unchecked((int)0xE106006A), DataExtraction.ExceptionStrings.InputFileMissingException_string_FileName_) { Data["FileName"] = fileName;  WriteEvent(fileName); }
        /// <summary>
        /// Data["FileName"] is set after the chained constructors finish but before WriteEvent
        /// runs, so the logged exception already carries it. The FileName property reads it back
        /// with an as-cast, which gives null when the entry is absent.
        /// </summary>
        public InputFileMissingException(string fileName, System.Exception innerException) : this(innerException, unchecked((int)0xE106006A), DataExtraction.ExceptionStrings.InputFileMissingException_string_FileName_) { Data["FileName"] = fileName;  WriteEvent(fileName); }
        private void WriteEvent(string fileName)
        {
            // The file name is rendered with SafeFormat, so a null name becomes one empty
            // insertion string instead of an error.
            string[] arguments = new string[] { DataExtraction.ExceptionStrings.SafeFormat("{0}", fileName) };
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396010, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition, string fileName)
        {
            // On failure, the file name given here lands both in Data and in the event's insertion
            // string.
            if (condition == false) throw new InputFileMissingException(fileName);
        }
    }

    /// <summary>The exception that is thrown when The input file is invalid.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed class InvalidInputException : BelnoRenException
    {
        internal InvalidInputException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new InvalidInputException(null, hResult, message);
        }
        /// <summary>
        /// Funnel for InvalidInputException. The public constructors use code 0xE1060069, the case
        /// that TryCreateException checks just before the one for InputFileMissingException.
        /// </summary>
        private InvalidInputException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary> Value: The input file is invalid. </summary>
        /// <remarks> Error: 0xE1060069 </remarks>
        public InvalidInputException() : this(null, unchecked((int)0xE1060069), DataExtraction.ExceptionStrings.InvalidInputException) { WriteEvent(); }
        public InvalidInputException(System.Exception innerException) : this(innerException, unchecked((int)0xE1060069), DataExtraction.ExceptionStrings.InvalidInputException) { WriteEvent(); }
        private void WriteEvent()
        {
            string[] arguments = new string[] { };
            // An Error entry with no insertion strings, carrying this exception so that any inner
            // exception is included.
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396009, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition)
        {
            // Throws only on a false condition. Nothing is allocated or logged otherwise.
            if (condition == false) throw new InvalidInputException();
        }
    }

    /// <summary>The exception that is thrown when The extraction of {0} from {1} {2} on failed.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed partial class TextExtractionException : BelnoRenException
    {
        internal TextExtractionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new TextExtractionException(null, hResult, message);
        }
        /// <summary>
        /// Shared funnel for TextExtractionException. Create reaches it with a caller-supplied
        /// message, and the public constructors reach it with the template formatted from three
        /// values.
        /// </summary>
        private TextExtractionException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary>
        /// Convenience form with a null inner exception. The three values fill {0}, {1} and {2} of
        /// the template through SafeFormat, so a null value formats as an empty string.
        /// </summary>
        public TextExtractionException(object _0, object _1, object _2) : this(_0, _1, _2, null) { }
        /// <summary> Value: The extraction of {0} from {1} {2} on failed. </summary>
        /// <remarks> Error: 0xE106006B </remarks>
        public TextExtractionException(object _0, object _1, object _2, System.Exception innerException) : this(innerException, unchecked((int)0xE106006B), DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.TextExtractionException, _0, _1, _2)) { WriteEvent(_0, _1, _2); }
        private void WriteEvent(object _0, object _1, object _2)
        {
            // Each value is rendered separately, so the event gets three insertion strings in the
            // same order as the template's placeholders.
            string[] arguments = new string[] { DataExtraction.ExceptionStrings.SafeFormat("{0}", _0), DataExtraction.ExceptionStrings.SafeFormat("{0}", _1), DataExtraction.ExceptionStrings.SafeFormat("{0}", _2) };
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396011, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition, object _0, object _1, object _2)
        {
            // All three values are evaluated by the caller on every call, but the exception and
            // its event are created only when condition is false.
            if (condition == false) throw new TextExtractionException(_0, _1, _2);
        }
    }

    /// <summary>The exception that is thrown when There has been a problem converting the file to a different file type.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed partial class FileTypeConversionException : BelnoRenException
    {
        internal FileTypeConversionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new FileTypeConversionException(null, hResult, message);
        }
        /// <summary>
        /// Funnel for FileTypeConversionException. The public constructors pass code 0xE106006C,
        /// which TryCreateException maps back to this class.
        /// </summary>
        private FileTypeConversionException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary>The data element 'FileType' forwarded from: 'FileTypeConversionException(string FileType, string FileName, all others use defaults)'</summary>
        public string FileType { get { return (this.Data["FileType"] as string); } }
        /// <summary>The data element 'FileName' forwarded from: 'FileTypeConversionException(string FileType, string FileName, all others use defaults)'</summary>
        public string FileName { get { return (this.Data["FileName"] as string); } }
        /// <summary>
        /// Delegates with a null inner exception. The full constructor formats the message from
        /// both values and also stores them under Data["FileType"] and Data["FileName"] before
        /// logging, so the FileType and FileName properties return them.
        /// </summary>
        public FileTypeConversionException(string fileType, string fileName) : this(fileType, fileName, null) { }
        /// <summary> Value: There has been a problem converting the file to {0} and is causing the error in {1}. </summary>
        /// <remarks> Error: 0xE106006C </remarks>
        public FileTypeConversionException(string fileType, string fileName, System.Exception innerException) : this(innerException, unchecked((int)0xE106006C), DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.FileTypeConversionException_string_FileType__string_FileName_, fileType, fileName)) { Data["FileType"] = fileType; Data["FileName"] = fileName;  WriteEvent(fileType, fileName); }
        private void WriteEvent(string fileType, string fileName)
        {
            // Two insertion strings, file type then file name. SafeFormat turns a null into an
            // empty string.
            string[] arguments = new string[] { DataExtraction.ExceptionStrings.SafeFormat("{0}", fileType), DataExtraction.ExceptionStrings.SafeFormat("{0}", fileName) };
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396012, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition, string fileType, string fileName)
        {
            // Asserts with both values. A false condition builds the exception, which logs itself,
            // and then throws it.
            if (condition == false) throw new FileTypeConversionException(fileType, fileName);
        }
    }

    /// <summary>The exception that is thrown when The export images process does not appear to create any images: {0}.</summary>
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
    public sealed class ExportImagesFailedException : BelnoRenException
    {
        internal ExportImagesFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static System.Exception Create(int hResult, string message)
        {
            return new ExportImagesFailedException(null, hResult, message);
        }
        /// <summary>
        /// Funnel for ExportImagesFailedException. Its code, 0xE106006D, also appears in
        /// TryCreateException, so a code-and-message pair rebuilds this class without an OutputText
        /// entry in Data.
        /// </summary>
        private ExportImagesFailedException(System.Exception innerException, int hResult, string message) : base(message, innerException) { HResult = hResult; HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(HResult, this.GetType().FullName); }
        /// <summary>The data element 'OutputText' forwarded from: 'OutputText'</summary>
        public string OutputText { get { return (this.Data["OutputText"] as string); } }
        /// <summary> Value: The export images process does not appear to create any images: {0}. </summary>
        /// <remarks> Error: 0xE106006D </remarks>
        public ExportImagesFailedException(string outputText) : this(null, unchecked((int)0xE106006D), DataExtraction.ExceptionStrings.ExportImagesFailedException_string_OutputText_) { Data["OutputText"] = outputText;  WriteEvent(outputText); }
        /// <summary>
        /// Keeps the inner exception and stores outputText in Data before writing the event, so the
        /// OutputText property returns it through its as-cast.
        /// </summary>
        public ExportImagesFailedException(string outputText, System.Exception innerException) : this(innerException, unchecked((int)0xE106006D), DataExtraction.ExceptionStrings.ExportImagesFailedException_string_OutputText_) { Data["OutputText"] = outputText;  WriteEvent(outputText); }
        private void WriteEvent(string outputText)
        {
            // The output text becomes the single insertion string, and a null value yields an
            // empty one.
            string[] arguments = new string[] { DataExtraction.ExceptionStrings.SafeFormat("{0}", outputText) };
            DataExtraction.WriteEvent(DataExtraction.EventLogName, DataExtraction.EventSourceName, DataExtraction.EventCategoryId, EventLogEntryType.Error, 3238396013, arguments, this);
        }

        /// <summary> This API supports product infrastructure and is not intended to be used directly from your code. </summary>
        public static void Assert(bool condition, string outputText)
        {
            // Throws, and so logs, only when condition is false. outputText is recorded in Data
            // and in the event.
            if (condition == false) throw new ExportImagesFailedException(outputText);
        }
    }
}
