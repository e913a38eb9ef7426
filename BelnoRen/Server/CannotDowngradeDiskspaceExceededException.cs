#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A billing plan exception that has occurred in the server application.  This exception
    ///     occurs when a billing plan cannot be downgraded because the diskspace has been exceeded.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed class CannotDowngradeDiskspaceExceededException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal CannotDowngradeDiskspaceExceededException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Uses the caller's code and message instead of the fixed ones, and writes no event log
        /// entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new CannotDowngradeDiskspaceExceededException( null, hResult, message ); }
        private CannotDowngradeDiskspaceExceededException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Must be set before HelpLink, which is formatted from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        /// <summary>
        ///     Constructs a CannotDowngradeDiskspaceExceededException
        ///     Looks up the string value for CannotDowngradeDiskspaceExceededException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        public CannotDowngradeDiskspaceExceededException() : this( null, -519962571, ExceptionStrings.CannotDowngradeDiskspaceExceededException )        
        {
            // The message takes no arguments, so no disk usage figures appear in the message or
            // the event. The entry is logged after construction.
            WriteEvent(  );
        }

        /// <summary>
        ///     Constructs a CannotDowngradeDiskspaceExceededException
        ///     Looks up the string value for CannotDowngradeDiskspaceExceededException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public CannotDowngradeDiskspaceExceededException( Exception innerException ) : this( innerException, -519962571, ExceptionStrings.CannotDowngradeDiskspaceExceededException )        
        {
            // Same fixed code and message as the parameterless constructor. Only the inner
            // exception differs.
            WriteEvent(  );
        }

        private void WriteEvent()
        {
            // The event carries no insertion strings.
            string[] _s = new string[]{};
            // This event id is fixed for the type and is one higher than the previous type's id.
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133813, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition ) 
    {
        // Throws with no inner exception.
        if ( !condition )
            throw new CannotDowngradeDiskspaceExceededException(  );
    } 
    }
}
