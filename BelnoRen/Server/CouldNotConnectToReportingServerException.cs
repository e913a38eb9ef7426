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
   public sealed partial class CouldNotConnectToReportingServerException : BelnoRenException
   {
      internal CouldNotConnectToReportingServerException(SerializationInfo info, StreamingContext context) : base(info, context) { }

      internal static System.Exception Create(int hResult, string message) { return new CouldNotConnectToReportingServerException(null, hResult, message); }
      private CouldNotConnectToReportingServerException(Exception innerException, int hResult, string message) : base (message, innerException)
      {
         this.HResult = hResult;
         this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
      }

      public CouldNotConnectToReportingServerException(object _0, object _1) : this(_0, _1, null) { }
      /// <summary>
      /// Constructs a new instance of the CouldNotConnectToReportingServerException class with a specified error message and a reference to the inner exception that is the cause of this exception.
      /// <para>
      /// ConnectionString: {0}
      /// Comment: {1}
      /// </para>
      /// </summary>
      /// <param name="_0">database connection string</param>
      /// <param name="_1">comment</param>
      /// <param name="innerException">the exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
      public CouldNotConnectToReportingServerException(object _0, object _1, System.Exception innerException) : this(innerException, unchecked((int)0xE102005F), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.CouldNotConnectToReportingServerException, _0, _1))
      {
         this.WriteEvent(_0, _1);
      }
      private void WriteEvent(object _0, object _1)
      {
         string[] args = new string[] {
            Server.ExceptionStrings.SafeFormat("{0}", _0),
            Server.ExceptionStrings.SafeFormat("{0}", _1)
         };
         Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133855U, args, this);
      }

      /// <summary>
      /// Assertion method that throws CouldNotConnectToReportingServerException when expression is false.
      /// <para>
      /// ConnectionString: {0}
      /// Comment: {1}
      /// </para>
      /// </summary>
      /// <param name="condition">The condition expression that must be true not assert.</param>
      /// <param name="_0">database connection string</param>
      /// <param name="_1">comment</param>
      public static void Assert(bool condition, object _0, object _1)
      {
         if (!condition)
            throw new CouldNotConnectToReportingServerException(_0, _1);
      }
   }
}
