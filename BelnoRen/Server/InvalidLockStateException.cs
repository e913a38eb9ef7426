#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A lock state exception that has occurred in the server application.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed partial class InvalidLockStateException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal InvalidLockStateException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Takes the caller's code and message and writes no event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new InvalidLockStateException( null, hResult, message ); }
        private InvalidLockStateException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Must precede HelpLink, which is built from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        public InvalidLockStateException(object _0) : this(_0, null) { }
        /// <summary>
        ///     Constructs a InvalidLockStateException
        ///     Looks up the string value for InvalidLockStateException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public InvalidLockStateException( object _0, Exception innerException ) : this( innerException, -519962580, ExceptionStrings.SafeFormat( ExceptionStrings.InvalidLockStateException, _0 ) )        
        {
            // The argument fills both the message and the event. The entry is written after
            // construction.
            WriteEvent( _0 );
        }

        private void WriteEvent( object _0 )
        {
            // There is one insertion string. Formatting through "{0}" turns any value, including
            // null, into text.
            string[] _s = new string[]{ExceptionStrings.SafeFormat( "{0}", _0)};
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133804, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition, object _0 ) 
    {
        // The argument is evaluated by the caller even when the condition holds.
        if ( !condition )
            throw new InvalidLockStateException( _0 );
    } 
    }
}
