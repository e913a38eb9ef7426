/*
 * Pairs an error message with an exception and wraps the pair as event arguments.
 */
#region

using System;

#endregion

namespace PelvaVio.Core.Threading.Interfaces
{
	public class ErrorDetail
	{
		private string _message;
		private Exception _error;

		public ErrorDetail( string message )
		{
			_message = message;
			// A message on its own is wrapped in an ApplicationException so that Error is not
			// null.
			_error = new ApplicationException( message );
		}

		public ErrorDetail( string message, Exception e )
		{
			_message = message;
			_error = e;
		}

		public ErrorDetail( Exception e )
		{
			_error = e;
		}

		public string Message
		{
			get
			{
				// The exception-only constructor leaves the message null, so the exception's own
				// message is used instead.
				if ( !string.IsNullOrEmpty( _message ) )
				{
					return _message;
				}
				return _error.Message;
			}
		}

		public Exception Error
		{
			get
			{
				return _error;
			}
		}
	}

	public class ErrorEventArgs : EventBroker.DataEventArgs<ErrorDetail>
	{
		public ErrorEventArgs( ErrorDetail detail )
			: base( detail )
		{
		}
	}

}
