/*
 * Describes a task error about one argument. A public constructor formats that argument into the
 * message, sets a fixed HResult and a HelpLink derived from it, then writes an Error event
 * carrying the argument as text. Assert wraps the throw in a condition check. Create offers an
 * unlogged path with a caller-chosen HResult.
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
    public sealed partial class TaskAlreadyStartedException : BelnoRenException
    {
        internal TaskAlreadyStartedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Unlike the public constructors, this path writes no event, and the caller's hResult
        /// replaces the fixed one.
        /// </summary>
        internal static Exception Create(int hResult, string message)
        {
            return new TaskAlreadyStartedException(null, hResult, message);
        }
        TaskAlreadyStartedException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public TaskAlreadyStartedException(object _0) : this(_0, null) { }
        public TaskAlreadyStartedException(object _0, Exception innerException) : this(innerException, -520028130, ExceptionStrings.SafeFormat(ExceptionStrings.TaskAlreadyStartedException, _0)) { WriteEvent(_0); }

        void WriteEvent(object _0)
        {
            string[] variables;
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068254, variables, this);
        }
        /// <summary>
        /// Throw TaskAlreadyStartedException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            // The caller evaluates _0 before the check, so any work to produce it happens even
            // when the condition holds.
            if (!condition) throw new TaskAlreadyStartedException(_0);
        }
    }
}
