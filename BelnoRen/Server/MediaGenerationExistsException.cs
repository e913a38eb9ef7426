using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace BelnoRen.Server
{
	/// <summary>
	/// Media generation already exists for this
	/// instance of media.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
	[DebuggerNonUserCode]
	[DebuggerStepThrough]
	public sealed class MediaGenerationExistsException : BelnoRenException
	{
		/// <exclude/>
		internal MediaGenerationExistsException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}

		/// <exclude/>
		internal static Exception Create(int hResult, string message)
		{
			return new MediaGenerationExistsException(null, hResult, message);
		}

		/// <exclude/>
		private MediaGenerationExistsException(System.Exception innerException, int hResult, string message)
			: base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = Server.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// Media generation already exists for this
		/// instance of media.
		/// </summary>
		public MediaGenerationExistsException() 
			: this(null, -519962513, Server.ExceptionStrings.MediaGenerationExistsException)
		{
			WriteEvent();
		}

		/// <exclude/>
		public MediaGenerationExistsException(System.Exception innerException) 
			: this(innerException, -519962513, Server.ExceptionStrings.MediaGenerationExistsException)
		{
			WriteEvent();
		}

		private void WriteEvent()
		{
			string[] replacements =
			{
			};
			Server.WriteEvent(Server.EventLogName, Server.EventSourceName, Server.EventCategoryId, EventLogEntryType.Error, 3238133871U, replacements, this);
		}

		/// <exclude/>
		public static void Assert(bool condition)
		{
			if (!condition)
				throw new MediaGenerationExistsException();
		}
	}
}
