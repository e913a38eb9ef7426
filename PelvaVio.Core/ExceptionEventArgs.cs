namespace PelvaVio.Core
{
	using System;
	using System.Reflection;

	/// <summary>
	/// EventArgs that contain an exception and are fired on the exception-event queue.
	/// </summary>
	public class ExceptionEventArgs:EventArgs
	{
		private string _message;
		private Exception _exception;
        private bool _async = false;
        
        /// <summary>
		/// Initializes a new instance of the <see cref="ExceptionEventArgs"/> class.
		/// An exception occurred in the calling object.
		/// </summary>
		/// <param name="message">A human readable message describing what has happened.</param>
		/// <param name="e">The exception that occurred.</param>
		public ExceptionEventArgs(bool async, string message, Exception e)
		{
            _async = async;
			_message = message;
			// The message is left null when the two-argument constructor is used.
			SetException(e);
        }

        public ExceptionEventArgs(bool async, Exception e)
		{
            _async = async;
			SetException(e);
		}

		/// <summary>
		/// Unwraps one level of TargetInvocationException so handlers see the exception thrown by
		/// the invoked method instead of the reflection wrapper; without an inner exception the
		/// wrapper is kept.
		/// </summary>
		private void SetException(Exception error)
		{
			_exception = error;
			if (error is TargetInvocationException && error.InnerException != null)
				_exception = error.InnerException;
		}

        /// <summary>
        /// Gets the message describing the cause of the exception.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get { return _message; }
        }

		/// <summary>
		/// Gets the exception that was thrown.
		/// </summary>
		/// <value>The exception.</value>
		public Exception Exception
		{
			get { return _exception; }
		}

        /// <summary>
        /// Returns true if the execution of the thread was blocked until
        /// all blocking handlers finished processing the exception.
        /// </summary>
        /// <value>The blocking.</value>
        public bool Blocking
        {
            // Worked out from the async flag given to the constructor: async=true means not
            // blocking.
            get { return !_async; }
        }
    }
}
