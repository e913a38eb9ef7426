#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A MailMerger exception that has occurred in the server application.  This exception
    ///     occurs when merging required properties do not exist.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed partial class MailMergePropertyCannotBeEmptyException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal MailMergePropertyCannotBeEmptyException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Takes the caller's code and message and writes no event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new MailMergePropertyCannotBeEmptyException( null, hResult, message ); }
        private MailMergePropertyCannotBeEmptyException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Assigned before HelpLink, which is built from it.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        public MailMergePropertyCannotBeEmptyException(object _0, object _1) : this(_0, _1, null) { }
        /// <summary>
        ///     Constructs a MailMergePropertyCannotBeEmptyException
        ///     Looks up the string value for MailMergePropertyCannotBeEmptyException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public MailMergePropertyCannotBeEmptyException( object _0, object _1, Exception innerException ) : this( innerException, -519962576, ExceptionStrings.SafeFormat( ExceptionStrings.MailMergePropertyCannotBeEmptyException, _0, _1 ) )        
        {
            // Both arguments are logged in the same order in which they fill the message
            // placeholders.
            WriteEvent( _0, _1 );
        }

        private void WriteEvent( object _0, object _1 )
        {
            // The order of the two insertion strings must match the event message. Null values
            // become text.
            string[] _s = new string[]{ExceptionStrings.SafeFormat( "{0}", _0), ExceptionStrings.SafeFormat( "{0}", _1)};
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133808, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition, object _0, object _1 ) 
    {
        // Both arguments are evaluated by the caller even when the condition holds, so they should
        // be cheap.
        if ( !condition )
            throw new MailMergePropertyCannotBeEmptyException( _0, _1 );
    } 
    }
}
