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
	public sealed class CannotDetermineBridgeException : BelnoRenException
	{
		internal CannotDetermineBridgeException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{
			return new CannotDetermineBridgeException(null, hResult, message);
		}

		CannotDetermineBridgeException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

#line 1 "BelnoRenNet.exceptions.helper"
        
        public CannotDetermineBridgeException()
            : this(null, -520028120,ExceptionStrings.CannotDetermineBridgeException)
        {
            WriteEvent();
		}

        /// <param name="innerException">The exception that is the cause of the current exception</param>
        public CannotDetermineBridgeException(System.Exception innerException)
            : this(innerException, -520028120, ExceptionStrings.CannotDetermineBridgeException)
        {
            WriteEvent();
        }

        void WriteEvent()
        {
		    string[] args = new string[0];
			Shared.WriteEvent(EventLogName, EventSourceName, EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238068264L, args, this);
        }
#line default

		/// <summary>
		/// A helper method that throws an CannotDetermineBridgeException
		/// if the specified condition evaluates to false
		/// </summary>
		/// <param name="condition">A boolean that must be true to avoid raising an exception</param>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new CannotDetermineBridgeException();
		}
	}
} // namespace BelnoRen.Shared
