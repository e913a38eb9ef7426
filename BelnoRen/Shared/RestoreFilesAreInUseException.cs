/*
 * Raised with a fixed message and HResult and logged when it is built. The public constructors
 * chain to a private one that sets HResult and HelpLink, then call WriteEvent. Instances from
 * Create or from deserialization are not logged by this class. Assert is the shortcut for throwing
 * on a false condition.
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
    public sealed class RestoreFilesAreInUseException : BelnoRenException
    {
        internal RestoreFilesAreInUseException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new RestoreFilesAreInUseException(null, hResult, message);
        }
        /// <summary>
        /// Common path for every constructor except the serialization one. It hands message and
        /// inner exception to the base and then fixes the HResult.
        /// </summary>
        RestoreFilesAreInUseException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public RestoreFilesAreInUseException() : this(null, -520028133, ExceptionStrings.RestoreFilesAreInUseException) { WriteEvent(); }
        public RestoreFilesAreInUseException(Exception innerException) : this(innerException, -520028133, ExceptionStrings.RestoreFilesAreInUseException) { WriteEvent(); }

        void WriteEvent()
        {
            string[] variables = new string[] {
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068251, variables, this);
        }
        /// <summary>
        /// Throw RestoreFilesAreInUseException if the condition == false
        /// </summary>
        public static void Assert(bool condition)
        {
            // A true condition returns without creating anything, so nothing is logged.
            if (!condition) throw new RestoreFilesAreInUseException();
        }
    }
}
