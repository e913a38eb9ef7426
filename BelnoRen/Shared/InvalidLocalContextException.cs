/*
 * Defines an exception with no arguments whose message comes straight from ExceptionStrings, with
 * a fixed HResult and a HelpLink derived from it. Both public constructors write an Error event
 * with no insertion strings. Create and the serialization constructor skip that step. Assert
 * raises the exception when its condition is false.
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
    public sealed class InvalidLocalContextException : BelnoRenException
    {
        /// <summary>
        /// Used when the exception is deserialized; it restores state through the base class and
        /// writes no event.
        /// </summary>
        internal InvalidLocalContextException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new InvalidLocalContextException(null, hResult, message);
        }
        InvalidLocalContextException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
        /// WriteEvent runs in the body, after the chained constructor has set HResult and HelpLink,
        /// so the logged exception carries both.
        /// </summary>
        public InvalidLocalContextException() : this(null, -520028123, ExceptionStrings.InvalidLocalContextException) { WriteEvent(); }
        public InvalidLocalContextException(Exception innerException) : this(innerException, -520028123, ExceptionStrings.InvalidLocalContextException) { WriteEvent(); }

        void WriteEvent()
        {
            string[] variables = new string[] {
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068261, variables, this);
        }
        /// <summary>
        /// Throw InvalidLocalContextException if the condition == false
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition) throw new InvalidLocalContextException();
        }
    }
}
