using System;

using System.Diagnostics;

using System.Configuration.Install;


using System.Runtime.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

using System.CodeDom.Compiler;

namespace BelnoRen.Server
{
   [DebuggerStepThrough()]
   [DebuggerNonUserCode()]
   [GeneratedCode("CSharpTest.Net.Generators", "2.0")]
   [global::System.Serializable()]
   public sealed class CouldNotUnlockChilkatException : BelnoRenException
   {
      internal CouldNotUnlockChilkatException(SerializationInfo info, StreamingContext context) : base(info, context) { }

      internal static System.Exception Create(int hResult, string message) { return new CouldNotUnlockChilkatException(null, hResult, message); }
      private CouldNotUnlockChilkatException(Exception innerException, int hResult, string message) : base (message, innerException)
      {
         this.HResult = hResult;
         this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
      }

      /// <summary>
      /// Constructs a new instance of the CouldNotUnlockChilkatException class.
      /// <para>
      /// Message: {0}
      /// </para>
      /// </summary>
      public CouldNotUnlockChilkatException() : this(null, unchecked((int)0xE1020060), Server.ExceptionStrings.CouldNotUnlockChilkatException)
      {
         this.WriteEvent();
      }

      /// <summary>
      /// Constructs a new instance of the CouldNotUnlockChilkatException class with a specified error message and a reference to the inner exception that is the cause of this exception.
      /// <para>
      /// Message: {0}
      /// </para>
      /// </summary>
      /// <param name="innerException">the exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
      public CouldNotUnlockChilkatException(System.Exception innerException) : this(innerException, unchecked((int)0xE1020060), Server.ExceptionStrings.CouldNotUnlockChilkatException)
      {
         this.WriteEvent();
      }
      private void WriteEvent()
      {
         string[] args = new string[] {
         };
         Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133856U, args, this);
      }

      /// <summary>
      /// Assertion method that throws CouldNotUnlockChilkatException when expression is false.
      /// <para>
      /// Message: {0}
      /// </para>
      /// </summary>
      /// <param name="condition">The condition expression that must be true not assert.</param>
      public static void Assert(bool condition)
      {
         if (!condition)
            throw new CouldNotUnlockChilkatException();
      }
   }
}
