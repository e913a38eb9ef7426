#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     An invitation password exception that has occurred in the server application.  This exception
    ///     occurs when an invitation password is invalid.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed class BadInvitiationPasswordException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal BadInvitiationPasswordException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Takes the caller's code and message instead of the fixed ones, and writes no event log
        /// entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new BadInvitiationPasswordException( null, hResult, message ); }
        private BadInvitiationPasswordException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Must precede HelpLink, which is formatted from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        /// <summary>
        ///     Constructs a BadInvitiationPasswordException
        ///     Looks up the string value for BadInvitiationPasswordException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        public BadInvitiationPasswordException() : this( null, -519962574, ExceptionStrings.BadInvitiationPasswordException )        
        {
            // The message has no placeholders, so no password value reaches the message or the
            // event.
            WriteEvent(  );
        }

        /// <summary>
        ///     Constructs a BadInvitiationPasswordException
        ///     Looks up the string value for BadInvitiationPasswordException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public BadInvitiationPasswordException( Exception innerException ) : this( innerException, -519962574, ExceptionStrings.BadInvitiationPasswordException )        
        {
            // Same code and message as the parameterless constructor. Only the inner exception
            // differs.
            WriteEvent(  );
        }

        private void WriteEvent()
        {
            // There are no insertion strings, so the event records only the fixed message.
            string[] _s = new string[]{};
            // This event id is fixed for the type and is one higher than the previous type's id.
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133810, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition ) 
    {
        // Throws with no inner exception.
        if ( !condition )
            throw new BadInvitiationPasswordException(  );
    } 
    }
}
