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
   public sealed partial class CreateMonthlyInvoicingAlreadyRanException : BelnoRenException
   {
      internal CreateMonthlyInvoicingAlreadyRanException(SerializationInfo info, StreamingContext context) : base(info, context) { }

      internal static System.Exception Create(int hResult, string message) { return new CreateMonthlyInvoicingAlreadyRanException(null, hResult, message); }
      private CreateMonthlyInvoicingAlreadyRanException(Exception innerException, int hResult, string message) : base (message, innerException)
      {
         this.HResult = hResult;
         this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
      }

      public CreateMonthlyInvoicingAlreadyRanException(object _0) : this(_0, null) { }
      /// <summary>
      /// Constructs a new instance of the CreateMonthlyInvoicingAlreadyRanException class with a specified error message and a reference to the inner exception that is the cause of this exception.
      /// <para>
      /// TimePeriod: {0}
      /// </para>
      /// </summary>
      /// <param name="_0">time period</param>
      /// <param name="innerException">the exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
      public CreateMonthlyInvoicingAlreadyRanException(object _0, System.Exception innerException) : this(innerException, unchecked((int)0xE1020065), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.CreateMonthlyInvoicingAlreadyRanException, _0))
      {
         this.WriteEvent(_0);
      }
      private void WriteEvent(object _0)
      {
         string[] args = new string[] {
            Server.ExceptionStrings.SafeFormat("{0}", _0)
         };
         Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133861U, args, this);
      }

      /// <summary>
      /// Assertion method that throws CreateMonthlyInvoicingAlreadyRanException when expression is false.
      /// <para>
      /// TimePeriod: {0}
      /// </para>
      /// </summary>
      /// <param name="condition">The condition expression that must be true not assert.</param>
      /// <param name="_0">time period</param>
      public static void Assert(bool condition, object _0)
      {
         if (!condition)
            throw new CreateMonthlyInvoicingAlreadyRanException(_0);
      }
   }
}
