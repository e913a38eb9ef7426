/*
 * Turns an error id and text returned by the server into an exception. Its message comes from a
 * resource template, its HResult and help link are set in the private constructor, and both values
 * are written to the event log when it is built. The values are kept in the Data dictionary, and
 * the ErrorNumber and Description properties read them back from there.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Client
{
	/// <summary>The server answered a request with an error document (its error id and text) instead of the expected content.</summary>
	[global::System.Serializable, global::System.Diagnostics.DebuggerNonUserCode, global::System.Diagnostics.DebuggerStepThrough, global::System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	public sealed partial class UnexpectedContentException : BelnoRenException
	{
		internal UnexpectedContentException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		private UnexpectedContentException(Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			HResult = hResult;
			HelpLink = Client.ExceptionStrings.HelpLinkFormat(HResult, GetType().FullName);
		}

		/// <summary>ErrorNumber property.</summary>
		public int ErrorNumber
		{
			// The type test returns 0 when the key is absent or holds a value of another type,
			// where a direct unboxing cast would throw.
			get { return (Data["ErrorNumber"] is int) ? (int)Data["ErrorNumber"] : 0; }
		}

		/// <summary>Description property.</summary>
		public string Description
		{
			get { return (Data["Description"] is string) ? (string)Data["Description"] : null; }
		}

		/// <summary>Public constructor, with user defined inner-exception.</summary>
		public UnexpectedContentException(int errorNumber, string description, System.Exception innerException)
			: this(innerException, unchecked((int)0xE1030044), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.UnexpectedContentException_int_ErrorNumber__string_Description_, errorNumber, description))
		{
			// Stored before WriteEvent runs, so the exception handed to the event writer already
			// carries both values.
			Data["ErrorNumber"] = errorNumber;
			Data["Description"] = description;
			WriteEvent(errorNumber, description);
		}

		void WriteEvent(int errorNumber, string description)
		{
			string[] args = new string[] {
				Client.ExceptionStrings.SafeFormat("{0}", errorNumber)
				, Client.ExceptionStrings.SafeFormat("{0}", description)
			};
			Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 0xC1030044, args, this);
		}
	}
}
