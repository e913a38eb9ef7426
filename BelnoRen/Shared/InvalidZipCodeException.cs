/*
 * Carries a fixed message and HResult for this case and logs itself. Each public constructor ends
 * by writing an Error event, with an empty insertion-string array, under the shared log name,
 * source and category. Create builds an instance from a caller's HResult and message without
 * logging.
 */
using System;
using System.Configuration.Install;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.CodeDom.Compiler;
using static BelnoRen.Shared.Shared;

namespace BelnoRen.Shared
{
    [Serializable]
    [DebuggerStepThrough, DebuggerNonUserCode, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    public sealed class InvalidZipCodeException : BelnoRenException
    {
        internal InvalidZipCodeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Returns the base Exception type. The caller's hResult and message are used as given, and
        /// HelpLink follows that hResult.
        /// </summary>
        internal static Exception Create(int hResult, string message)
        {
            return new InvalidZipCodeException(null, hResult, message);
        }
        InvalidZipCodeException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public InvalidZipCodeException() : this(null, -520028124, ExceptionStrings.InvalidZipCodeException) { WriteEvent(); }
        public InvalidZipCodeException(Exception innerException) : this(innerException, -520028124, ExceptionStrings.InvalidZipCodeException) { WriteEvent(); }

        /// <summary>
        /// This exception has no message arguments, so the event carries only the fixed id and the
        /// exception itself.
        /// </summary>
        void WriteEvent()
        {
            string[] variables = new string[] {
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068260, variables, this);
        }
        /// <summary>
        /// Throw InvalidZipCodeException if the condition == false
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition) throw new InvalidZipCodeException();
        }
    }
}
