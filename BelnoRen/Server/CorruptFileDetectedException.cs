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
   public sealed partial class CorruptFileDetectedException : BelnoRenException
   {
      internal CorruptFileDetectedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

      internal static System.Exception Create(int hResult, string message) { return new CorruptFileDetectedException(null, hResult, message); }
      private CorruptFileDetectedException(Exception innerException, int hResult, string message) : base (message, innerException)
      {
         this.HResult = hResult;
         this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
      }

      public CorruptFileDetectedException(object _0) : this(_0, null) { }
      /// <summary>
      /// Constructs a new instance of the CorruptFileDetectedException class with a specified error message and a reference to the inner exception that is the cause of this exception.
      /// <para>
      /// DocumentId: {0}
      /// </para>
      /// </summary>
      /// <param name="_0">Document id corrupt</param>
      /// <param name="innerException">the exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
      public CorruptFileDetectedException(object _0, System.Exception innerException) : this(innerException, unchecked((int)0xE102005E), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.CorruptFileDetectedException, _0))
      {
         this.WriteEvent(_0);
      }
      private void WriteEvent(object _0)
      {
         string[] args = new string[] {
            Server.ExceptionStrings.SafeFormat("{0}", _0)
         };
         Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133854U, args, this);
      }

      /// <summary>
      /// Assertion method that throws CorruptFileDetectedException when expression is false.
      /// <para>
      /// DocumentId: {0}
      /// </para>
      /// </summary>
      /// <param name="condition">The condition expression that must be true not assert.</param>
      /// <param name="_0">Document id corrupt</param>
      public static void Assert(bool condition, object _0)
      {
         if (!condition)
            throw new CorruptFileDetectedException(_0);
      }
   }
}
