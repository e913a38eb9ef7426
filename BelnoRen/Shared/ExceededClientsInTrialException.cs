using System;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using static BelnoRen.Shared.Shared;

namespace BelnoRen.Shared
{
	[Serializable]
	[GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[DebuggerStepThrough]
	[DebuggerNonUserCode]
	public sealed partial class ExceededClientsInTrialException : BelnoRenException
	{
		internal ExceededClientsInTrialException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{
			return new ExceededClientsInTrialException(null, hResult, message);
		}

		ExceededClientsInTrialException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

#line 1 "BelnoRenNet.exceptions.helper"
        
        public ExceededClientsInTrialException(object _0) : this(_0, null) { }
        /// <param name="innerException">The exception that is the cause of the current exception</param>
        public ExceededClientsInTrialException(object _0, System.Exception innerException)
            : this(innerException, -520028121, ExceptionStrings.SafeFormat(ExceptionStrings.ExceededClientsInTrialException, _0))
        {
            WriteEvent(_0);
		}

        void WriteEvent(object _0)
        {
		    string[] args = new[] { ExceptionStrings.SafeFormat("{0}", _0) };
			Shared.WriteEvent(EventLogName, EventSourceName, EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238068263L, args, this);
        }
#line default

		/// <summary>
		/// A helper method that throws an ExceededClientsInTrialException
		/// if the specified condition evaluates to false
		/// </summary>
		/// <param name="condition">A boolean that must be true to avoid raising an exception</param>
		public static void Assert(bool condition, object _0)
		{
			if (!condition)
				throw new ExceededClientsInTrialException(_0);
		}
	}
} // namespace BelnoRen.Shared
