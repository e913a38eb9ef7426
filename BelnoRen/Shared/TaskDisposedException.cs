/*
 * Builds and logs a task error that names one argument. The public constructors share a private
 * constructor for message, inner exception, HResult and HelpLink, and then write an Error event
 * with the argument as its only insertion string. Create and the serialization constructor produce
 * instances that are not logged here.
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
    public sealed partial class TaskDisposedException : BelnoRenException
    {
        internal TaskDisposedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new TaskDisposedException(null, hResult, message);
        }
        TaskDisposedException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            // Depends on HResult set on the line above; swapping the two lines would build the
            // link from the base class's HResult instead.
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public TaskDisposedException(object _0) : this(_0, null) { }
        /// <summary>
        /// Example: new TaskDisposedException(x) passes x and a null inner exception here, formats
        /// x into the message, then logs x as text.
        /// </summary>
        public TaskDisposedException(object _0, Exception innerException) : this(innerException, -520028129, ExceptionStrings.SafeFormat(ExceptionStrings.TaskDisposedException, _0)) { WriteEvent(_0); }

        void WriteEvent(object _0)
        {
            string[] variables;
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068255, variables, this);
        }
        /// <summary>
        /// Throw TaskDisposedException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0)
        {
            if (!condition) throw new TaskDisposedException(_0);
        }
    }
}
