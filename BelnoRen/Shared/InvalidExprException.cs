/*
 * Defines an exception that formats one argument into its message, gets a fixed HResult and a
 * HelpLink, and writes an Error entry to the event log as soon as a public constructor runs.
 * Instances built by Create or by the serialization constructor are not logged by this class.
 * Assert throws, and so logs, only when its condition is false.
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
    public sealed partial class InvalidExprException : BelnoRenException
    {
        internal InvalidExprException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new InvalidExprException(null, hResult, message);
        }
        InvalidExprException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            // HelpLink is built from HResult, so HResult must be assigned first.
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception, so the event is
        /// written exactly once.
        /// </summary>
        public InvalidExprException(object _0) : this(_0, null) { }
        public InvalidExprException(object _0, Exception innerException) : this(innerException, -520028125, ExceptionStrings.SafeFormat(ExceptionStrings.InvalidExprException, _0)) { WriteEvent(_0); }

        void WriteEvent(object _0)
        {
            string[] variables;
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068259, variables, this);
        }
        /// <summary>
        /// Throw InvalidExprException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            if (!condition) throw new InvalidExprException(_0);
        }
    }
}
