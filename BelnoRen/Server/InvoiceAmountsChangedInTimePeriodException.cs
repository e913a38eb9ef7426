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
   public sealed partial class InvoiceAmountsChangedInTimePeriodException : BelnoRenException
   {
      internal InvoiceAmountsChangedInTimePeriodException(SerializationInfo info, StreamingContext context) : base(info, context) { }

      internal static System.Exception Create(int hResult, string message) { return new InvoiceAmountsChangedInTimePeriodException(null, hResult, message); }
      private InvoiceAmountsChangedInTimePeriodException(Exception innerException, int hResult, string message) : base (message, innerException)
      {
         this.HResult = hResult;
         this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
      }

      public InvoiceAmountsChangedInTimePeriodException(object _0) : this(_0, null) { }
      /// <summary>
      /// Constructs a new instance of the InvoiceAmountsChangedInTimePeriodException class with a specified error message and a reference to the inner exception that is the cause of this exception.
      /// <para>
      /// TimePeiod: {0}
      /// </para>
      /// </summary>
      /// <param name="_0">time period</param>
      /// <param name="innerException">the exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
      public InvoiceAmountsChangedInTimePeriodException(object _0, System.Exception innerException) : this(innerException, unchecked((int)0xE1020067), Server.ExceptionStrings.SafeFormat(Server.ExceptionStrings.InvoiceAmountsChangedInTimePeriodException, _0))
      {
         this.WriteEvent(_0);
      }
      private void WriteEvent(object _0)
      {
         string[] args = new string[] {
            Server.ExceptionStrings.SafeFormat("{0}", _0)
         };
         Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, System.Diagnostics.EventLogEntryType.Error, 3238133863U, args, this);
      }

      /// <summary>
      /// Assertion method that throws InvoiceAmountsChangedInTimePeriodException when expression is false.
      /// <para>
      /// TimePeiod: {0}
      /// </para>
      /// </summary>
      /// <param name="condition">The condition expression that must be true not assert.</param>
      /// <param name="_0">time period</param>
      public static void Assert(bool condition, object _0)
      {
         if (!condition)
            throw new InvoiceAmountsChangedInTimePeriodException(_0);
      }
   }
}
