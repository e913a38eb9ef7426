/*
 * An immutable error record holding a message, stack trace text and an optional exception, all
 * exposed only through IErrorDetails.
 */
using System;

namespace PelvaVio.Core.Status
{
	/// <summary>
	/// Provides serialized exception information to the client.
	/// </summary>
	[Serializable]
	internal class ErrorDetails : IErrorDetails
	{
		private readonly string _message;
		private readonly string _stack;
		private readonly Exception _error;

		internal ErrorDetails(string message, string stack)
			: this(message, stack, null)
		{ }

		/// <summary>
		/// The stack text comes from the exception itself, which is null for an exception that was
		/// never thrown.
		/// </summary>
		internal ErrorDetails(string message, Exception error)
			: this(message, error.StackTrace, error)
		{ }

		private ErrorDetails(string message, string stack, Exception details)
		{
			_message = message;
			_stack = stack;
			_error = details;
		}

		string IErrorDetails.Message
		{
			get { return _message; }
		}

		string IErrorDetails.StackTrace
		{
			get { return _stack; }
		}

		/// <summary>
		/// Returns false for a record built from a message and stack text only.
		/// </summary>
		bool IErrorDetails.GetException(out Exception details)
		{
			details = _error;
			return !(_error == null);
		}
	}
}
