#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A date format exception has occurred in the server application.  This exception
    ///     occurs when a date format is invalid.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed partial class InvalidDateFormatException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal InvalidDateFormatException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Uses the caller's code and message and writes no event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new InvalidDateFormatException( null, hResult, message ); }
        private InvalidDateFormatException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Set before HelpLink, which is derived from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        public InvalidDateFormatException(object _0) : this(_0, null) { }
        /// <summary>
        ///     Constructs a InvalidDateFormatException
        ///     Looks up the string value for InvalidDateFormatException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public InvalidDateFormatException( object _0, Exception innerException ) : this( innerException, -519962581, ExceptionStrings.SafeFormat( ExceptionStrings.InvalidDateFormatException, _0 ) )        
        {
            // The offending value is logged in the same form in which it appears in the message.
            WriteEvent( _0 );
        }

        private void WriteEvent( object _0 )
        {
            // Formatting through "{0}" turns any value, including null, into text.
            string[] _s = new string[]{ExceptionStrings.SafeFormat( "{0}", _0)};
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133803, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition, object _0 ) 
    {
        // The value is evaluated even when the condition holds.
        if ( !condition )
            throw new InvalidDateFormatException( _0 );
    } 
    }
}
