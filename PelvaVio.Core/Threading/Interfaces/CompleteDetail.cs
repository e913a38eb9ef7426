/*
 * Describes how an operation finished, as a status plus an optional exception, and wraps
 * completion, clear and data payloads as event arguments.
 */
#region

using System;

#endregion

namespace PelvaVio.Core.Threading.Interfaces
{
	public class CompleteDetail
	{
		private CompleteStatus _success;
		private Exception _error;

		public void Assert()
		{
			if ( _error != null )
			{
				// Only the exception constructor sets an error, so a detail built from a status
				// never throws here.
				throw _error;
			}
		}

		public CompleteDetail( CompleteStatus success )
		{
			_success = success;
		}

		public CompleteDetail( Exception error )
		{
			_error = error;
			// A subclass of OperationCanceledException also counts as Cancelled, while a null
			// exception gives Failure with no error for Assert to throw.
			if ( _error is OperationCanceledException )
			{
				_success = CompleteStatus.Cancelled;
			}
			else
			{
				_success = CompleteStatus.Failure;
			}
		}

		public Exception Error
		{
			get
			{
				return _error;
			}
		}

		public CompleteStatus Success
		{
			get
			{
				return _success;
			}
		}
	}

	public class CompleteEventArgs : EventBroker.DataEventArgs<CompleteDetail>
	{
		public CompleteEventArgs( CompleteDetail detail )
			: base( detail )
		{
		}
	}

	public class ClearEventArgs : EventArgs
	{
		public ClearEventArgs()
		{
		}
	}

	public class DataDetailEventArgs : EventBroker.DataEventArgs<object>
	{
		public DataDetailEventArgs( object data )
			: base( data )
		{
		}
	}

}
