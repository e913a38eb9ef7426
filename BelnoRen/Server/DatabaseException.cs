#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A database exception has occurred in the server application.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed class DatabaseException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal DatabaseException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Takes the caller's code and message and writes no event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new DatabaseException( null, hResult, message ); }
        private DatabaseException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Must be assigned before HelpLink, which is formatted from it.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        /// <summary>
        ///     Constructs a DatabaseException
        ///     Looks up the string value for DatabaseException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        public DatabaseException() : this( null, -519962582, ExceptionStrings.DatabaseException )        
        {
            // The message takes no arguments and is used as it stands. The entry is logged once
            // construction completes.
            WriteEvent(  );
        }

        /// <summary>
        ///     Constructs a DatabaseException
        ///     Looks up the string value for DatabaseException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public DatabaseException( Exception innerException ) : this( innerException, -519962582, ExceptionStrings.DatabaseException )        
        {
            // Same code and message as the parameterless constructor. The inner exception is kept
            // for diagnosis.
            WriteEvent(  );
        }

        private void WriteEvent()
        {
            // There are no insertion strings, because the message has no placeholders.
            string[] _s = new string[]{};
            // This event id is fixed for the type and pairs with the code set above.
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133802, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition ) 
    {
        // Throws without an inner exception.
        if ( !condition )
            throw new DatabaseException(  );
    } 
    }
}
