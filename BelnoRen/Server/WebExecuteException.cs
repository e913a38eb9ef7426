#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A web execute exception that has occurred in the server application.  This exception
    ///     occurs when a powershell script cannot be executed.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed class WebExecuteException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing the exception does not log it again.
        /// </summary>
        internal WebExecuteException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Takes a code and message from the caller instead of the fixed ones, and writes no event
        /// log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new WebExecuteException( null, hResult, message ); }
        private WebExecuteException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Set before HelpLink, which is formatted from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        /// <summary>
        ///     Constructs a WebExecuteException
        ///     Looks up the string value for WebExecuteException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        public WebExecuteException() : this( null, -519962585, ExceptionStrings.WebExecuteException )        
        {
            // The message has no placeholders, so nothing is substituted. The entry is logged
            // after construction completes.
            WriteEvent(  );
        }

        /// <summary>
        ///     Constructs a WebExecuteException
        ///     Looks up the string value for WebExecuteException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public WebExecuteException( Exception innerException ) : this( innerException, -519962585, ExceptionStrings.WebExecuteException )        
        {
            // Same fixed code and message as the parameterless constructor. Only the inner
            // exception differs.
            WriteEvent(  );
        }

        private void WriteEvent()
        {
            // The message takes no arguments, so the event carries no insertion strings.
            string[] _s = new string[]{};
            // This event id is fixed for this type. It is one higher than the id used by the type
            // above.
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133799, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition ) 
    {
        // Throws with no inner exception.
        if ( !condition )
            throw new WebExecuteException(  );
    } 
    }
}
