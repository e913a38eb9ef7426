#pragma warning disable 1591
namespace BelnoRen.Server
{
    using System;
    using System.Runtime.Serialization;
    using System.Diagnostics;    
    using System.CodeDom.Compiler;
    using static BelnoRen.Server.Server;

    /// <summary>
    ///     A bonus pack exception that has occurred in the server application.  This exception
    ///     occurs when a bonus pack cannot be found.
    /// </summary>
    [Serializable, GeneratedCode("CSharpTest.Net.Generators", "2.0")]
    [DebuggerStepThrough, DebuggerNonUserCode]
    public sealed class BonusPackNotFoundException : BelnoRenException
    {
        /// <summary>
        /// Rebuilds the exception from serialized data. It writes no event log entry, so
        /// deserializing does not log the exception again.
        /// </summary>
        internal BonusPackNotFoundException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
        /// <summary>
        /// Takes the caller's code and message and writes no event log entry.
        /// </summary>
        internal static Exception Create( int hResult, string message ) { return new BonusPackNotFoundException( null, hResult, message ); }
        private BonusPackNotFoundException(Exception innerException, int hResult, string message)
             : base( message, innerException )
        {
            // Assigned before HelpLink, which is built from this code.
            this.HResult = hResult;
            this.HelpLink = ExceptionStrings.HelpLinkFormat( this.HResult, this.GetType().FullName );
        } 

        /// <summary>
        ///     Constructs a BonusPackNotFoundException
        ///     Looks up the string value for BonusPackNotFoundException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        public BonusPackNotFoundException() : this( null, -519962572, ExceptionStrings.BonusPackNotFoundException )        
        {
            // The message has no placeholders and is used as it stands. The entry is logged once
            // construction completes.
            WriteEvent(  );
        }

        /// <summary>
        ///     Constructs a BonusPackNotFoundException
        ///     Looks up the string value for BonusPackNotFoundException, 
        ///     substitutes the parameters and writes an event log entry 
        ///     at category Error.
        /// </summary>    
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public BonusPackNotFoundException( Exception innerException ) : this( innerException, -519962572, ExceptionStrings.BonusPackNotFoundException )        
        {
            // Same code and message as the parameterless constructor. Only the inner exception is
            // added.
            WriteEvent(  );
        }

        private void WriteEvent()
        {
            // There are no insertion strings, because the message takes no arguments.
            string[] _s = new string[]{};
            // This event id is fixed for the type and is one higher than the previous type's id.
            Server.WriteEvent( Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133812, _s, this ); 
        } 

    /// <summary>
    ///     Asserts(condition) that condition is true.  If the condition is false, the method will throw
    ///     the desired exception and corresponding message.
    /// </summary>
    public static new void Assert( bool condition ) 
    {
        // Throws with no inner exception.
        if ( !condition )
            throw new BonusPackNotFoundException(  );
    } 
    }
}
