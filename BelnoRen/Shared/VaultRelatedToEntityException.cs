/*
 * Reports an error about two arguments: both are formatted into the message, and both are logged
 * as separate insertion strings in an Error event. A private constructor sets the fixed HResult
 * and the HelpLink. The two-argument public constructor chains to the three-argument one, which
 * alone writes the event. Create and deserialization skip logging.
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
    public sealed partial class VaultRelatedToEntityException : BelnoRenException
    {
        internal VaultRelatedToEntityException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        internal static Exception Create(int hResult, string message)
        {
            return new VaultRelatedToEntityException(null, hResult, message);
        }
        VaultRelatedToEntityException(Exception innerException, int hResult, string message) : base(message, innerException)
        {
            this.HResult = hResult;
            HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
        }

        public VaultRelatedToEntityException(object _0, object _1) : this(_0, _1, null) { }
        /// <summary>
        /// Example: new VaultRelatedToEntityException(a, b) chains here with a null inner
        /// exception, formats a and b into the message, then logs two insertion strings in the
        /// order a, b.
        /// </summary>
        public VaultRelatedToEntityException(object _0, object _1, Exception innerException) : this(innerException, -520028122, ExceptionStrings.SafeFormat(ExceptionStrings.VaultRelatedToEntityException, _0, _1)) { WriteEvent(_0, _1); }

        void WriteEvent(object _0, object _1)
        {
            string[] variables;
            // Order matters: the first entry matches _0 and the second matches _1, the same order
            // used for the message.
            variables = new string[] {
                ExceptionStrings.SafeFormat("{0}", _0),
                ExceptionStrings.SafeFormat("{0}", _1),
            };
            Shared.WriteEvent(Shared.EventLogName, Shared.EventSourceName, Shared.EventCategoryId, EventLogEntryType.Error, 3238068262, variables, this);
        }
        /// <summary>
        /// Throw VaultRelatedToEntityException if the condition == false
        /// </summary>
        public static void Assert(bool condition, object _0, object _1)
        {
            // Both arguments are evaluated by the caller even when the condition is true and
            // nothing is thrown.
            if (!condition) throw new VaultRelatedToEntityException(_0, _1);
        }
    }
}
