#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A notification exception that has occurred in the server application.  This exception
    ///     occurs when a notification is invalid.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed class InvalidNotificationFormatException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal InvalidNotificationFormatException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Uses the caller's code and message instead of the fixed ones, and writes no event log
        /// entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new InvalidNotificationFormatException( null, hResult, message ); }
        private InvalidNotificationFormatException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Must be set before HelpLink, which is formatted from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        /// <summary>
        ///     Constructs a InvalidNotificationFormatException
        ///     Looks up the string value for InvalidNotificationFormatException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        public InvalidNotificationFormatException() : this( null, -519962577, ExceptionStrings.InvalidNotificationFormatException )        
        {
            // The message has no placeholders and is used as it stands. The entry is logged after
            // construction completes.
            WriteEvent(  );
        }

        /// <summary>
        ///     Constructs a InvalidNotificationFormatException
        ///     Looks up the string value for InvalidNotificationFormatException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public InvalidNotificationFormatException( Exception innerException ) : this( innerException, -519962577, ExceptionStrings.InvalidNotificationFormatException )        
        {
            // Same fixed code and message as the parameterless constructor. Only the inner
            // exception is added.
            WriteEvent(  );
        }

        private void WriteEvent()
        {
            // The event carries no insertion strings, because the message takes no arguments.
            string[] _s = new string[]{};
            // This event id is fixed for the type and is one higher than the previous type's id.
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133807, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition ) 
    {
        // Throws with no inner exception.
        if ( !condition )
            throw new InvalidNotificationFormatException(  );
    } 
    }
}
