using System;
using System.Runtime.Serialization;
using BelnoRen.Messages;

namespace BelnoRen
{
	/// <summary>
	/// Base of every generated BelnoRen exception. Each instance carries an identifier in
	/// Data["InstanceGuid"], the key the log formatter and the event log read it from.
	/// </summary>
	[Serializable]
	public abstract class BelnoRenException : ApplicationException
	{
		protected BelnoRenException(string message, Exception innerException)
			: base(message, innerException)
		{
			Data["InstanceGuid"] = Guid.NewGuid().ToString();
		}

		protected BelnoRenException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		/// <summary>The identifier of this exception instance, as written to the log and the event log.</summary>
		public string InstanceGuid
		{
			get { return Data["InstanceGuid"] as string; }
		}

		/// <summary>The HTTP status a server answers with for this error; the generated 4xx errors override it.</summary>
		public virtual int HttpStatusCode
		{
			get { return 500; }
		}

		/// <summary>Writes this exception to the BelnoRen event log under the given source.</summary>
		public void LogToEventLog(EventSources source)
		{
			EventLogging.WriteEvent(source, this);
		}

		/// <summary>The log writes the identifier of other exceptions itself; this one carries it in its text.</summary>
		public override string ToString()
		{
			return string.Format("{0}{1}Exception Guid: {2}", base.ToString(), Environment.NewLine, InstanceGuid);
		}
	}

	/// <summary>Marks the exceptions raised because a name is already taken.</summary>
	public interface INameCollisionException
	{
	}
}
