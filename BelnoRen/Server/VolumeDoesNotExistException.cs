#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A volume exception that has occurred in the server application.  This exception
    ///     occurs when a specified volume does not exist.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed partial class VolumeDoesNotExistException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so moving the
        /// exception across a serialization boundary never logs it a second time.
        /// </summary>
        internal VolumeDoesNotExistException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Builds the exception from a code and message supplied by the caller. This path writes no
        /// event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new VolumeDoesNotExistException( null, hResult, message ); }
        private VolumeDoesNotExistException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // HResult must be set before HelpLink, because the help link is formatted from this
            // code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        public VolumeDoesNotExistException(object _0) : this(_0, null) { }
        /// <summary>
        ///     Constructs a VolumeDoesNotExistException
        ///     Looks up the string value for VolumeDoesNotExistException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public VolumeDoesNotExistException( object _0, Exception innerException ) : this( innerException, -519962586, ExceptionStrings.SafeFormat( ExceptionStrings.VolumeDoesNotExistException, _0 ) )        
        {
            // Runs after the chained constructor, so the logged exception already carries its
            // code, message and help link.
            WriteEvent( _0 );
        }

        private void WriteEvent( object _0 )
        {
            // The argument becomes the single insertion string of the event. Formatting it through
            // "{0}" turns any object, including null, into text.
            string[] _s = new string[]{ExceptionStrings.SafeFormat( "{0}", _0)};
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133798, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition, object _0 ) 
    {
        // The caller evaluates the argument even when the condition holds, so keep it cheap to
        // compute.
        if ( !condition )
            throw new VolumeDoesNotExistException( _0 );
    } 
    }
}
