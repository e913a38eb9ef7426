#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A corrupt exception that has occurred in the server application. This is thrown when the database and 
    ///     document data are inconsistent.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed partial class CorruptDocumentException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal CorruptDocumentException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Uses the caller's code and message and writes no event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new CorruptDocumentException( null, hResult, message ); }
        private CorruptDocumentException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Set before HelpLink, which depends on this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        public CorruptDocumentException(object _0, object _1) : this(_0, _1, null) { }
        /// <summary>
        ///     Constructs a CorruptDocumentException
        ///     Looks up the string value for CorruptDocumentException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public CorruptDocumentException( object _0, object _1, Exception innerException ) : this( innerException, -519962583, ExceptionStrings.SafeFormat( ExceptionStrings.CorruptDocumentException, _0, _1 ) )        
        {
            // Both arguments are logged in the same order in which they fill the message
            // placeholders.
            WriteEvent( _0, _1 );
        }

        private void WriteEvent( object _0, object _1 )
        {
            // The order of the two insertion strings must match the event message text, first
            // argument first.
            string[] _s = new string[]{ExceptionStrings.SafeFormat( "{0}", _0), ExceptionStrings.SafeFormat( "{0}", _1)};
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133801, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition, object _0, object _1 ) 
    {
        // Both arguments are evaluated by the caller even when the condition holds.
        if ( !condition )
            throw new CorruptDocumentException( _0, _1 );
    } 
    }
}
