using System;
using System.Diagnostics;
namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class InvalidDataException : BelnoRenException
{
	internal InvalidDataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new InvalidDataException(null, hResult, message);
	}

	InvalidDataException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public InvalidDataException()
		:this(null, unchecked((int)0xE1030027), Client.ExceptionStrings.InvalidDataException)
	{ WriteEvent(); }
	
	public InvalidDataException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE1030027), Client.ExceptionStrings.InvalidDataException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030027L, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new InvalidDataException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class InvalidTargetQueueException : BelnoRenException
{
	internal InvalidTargetQueueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new InvalidTargetQueueException(null, hResult, message);
	}

	InvalidTargetQueueException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public InvalidTargetQueueException(
	   object _0,
	   object _1,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE1030028), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.InvalidTargetQueueException, 	   _0,
	   _1))
	{ WriteEvent(_0, _1); }
	
	private void WriteEvent(object _0, object _1)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
			Client.ExceptionStrings.SafeFormat("{0}", _1),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030028L, args, this);
	}

	public static void Assert(bool condition, object _0, object _1) { if (!condition) throw new InvalidTargetQueueException(_0, _1); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class NetworkUnavailableException : BelnoRenException
{
	internal NetworkUnavailableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new NetworkUnavailableException(null, hResult, message);
	}

	NetworkUnavailableException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public NetworkUnavailableException()
		:this(null, unchecked((int)0xE1030029), Client.ExceptionStrings.NetworkUnavailableException)
	{ WriteEvent(); }
	
	public NetworkUnavailableException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE1030029), Client.ExceptionStrings.NetworkUnavailableException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030029L, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new NetworkUnavailableException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class UnexpectedEndOfStreamException : BelnoRenException
{
	internal UnexpectedEndOfStreamException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new UnexpectedEndOfStreamException(null, hResult, message);
	}

	UnexpectedEndOfStreamException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public UnexpectedEndOfStreamException(
	   object _0,
	   object _1,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE103002A), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.UnexpectedEndOfStreamException, 	   _0,
	   _1))
	{ WriteEvent(_0, _1); }
	
	private void WriteEvent(object _0, object _1)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
			Client.ExceptionStrings.SafeFormat("{0}", _1),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103002AL, args, this);
	}

	public static void Assert(bool condition, object _0, object _1) { if (!condition) throw new UnexpectedEndOfStreamException(_0, _1); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class SaveFailedException : BelnoRenException
{
	internal SaveFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new SaveFailedException(null, hResult, message);
	}

	SaveFailedException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public SaveFailedException()
		:this(null, unchecked((int)0xE103002B), Client.ExceptionStrings.SaveFailedException)
	{ WriteEvent(); }
	
	public SaveFailedException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE103002B), Client.ExceptionStrings.SaveFailedException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103002BL, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new SaveFailedException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class ScanConnectFailureException : BelnoRenException
{
	internal ScanConnectFailureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new ScanConnectFailureException(null, hResult, message);
	}

	ScanConnectFailureException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public ScanConnectFailureException(
	   object _0,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE103002C), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.ScanConnectFailureException, 	   _0))
	{ WriteEvent(_0); }
	
	private void WriteEvent(object _0)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103002CL, args, this);
	}

	public static void Assert(bool condition, object _0) { if (!condition) throw new ScanConnectFailureException(_0); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class ScanInProgressException : BelnoRenException
{
	internal ScanInProgressException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new ScanInProgressException(null, hResult, message);
	}

	ScanInProgressException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public ScanInProgressException()
		:this(null, unchecked((int)0xE103002D), Client.ExceptionStrings.ScanInProgressException)
	{ WriteEvent(); }
	
	public ScanInProgressException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE103002D), Client.ExceptionStrings.ScanInProgressException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103002DL, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new ScanInProgressException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class ScannerNotAvailableException : BelnoRenException
{
	internal ScannerNotAvailableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new ScannerNotAvailableException(null, hResult, message);
	}

	ScannerNotAvailableException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public ScannerNotAvailableException()
		:this(null, unchecked((int)0xE103002E), Client.ExceptionStrings.ScannerNotAvailableException)
	{ WriteEvent(); }
	
	public ScannerNotAvailableException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE103002E), Client.ExceptionStrings.ScannerNotAvailableException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103002EL, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new ScannerNotAvailableException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class ScanRequestNotFoundException : BelnoRenException
{
	internal ScanRequestNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new ScanRequestNotFoundException(null, hResult, message);
	}

	ScanRequestNotFoundException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public ScanRequestNotFoundException()
		:this(null, unchecked((int)0xE103002F), Client.ExceptionStrings.ScanRequestNotFoundException)
	{ WriteEvent(); }
	
	public ScanRequestNotFoundException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE103002F), Client.ExceptionStrings.ScanRequestNotFoundException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC103002FL, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new ScanRequestNotFoundException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class ScanFailedException : BelnoRenException
{
	internal ScanFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new ScanFailedException(null, hResult, message);
	}

	ScanFailedException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public ScanFailedException(
	   object _0,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE1030030), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.ScanFailedException, 	   _0))
	{ WriteEvent(_0); }
	
	private void WriteEvent(object _0)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030030L, args, this);
	}

	public static void Assert(bool condition, object _0) { if (!condition) throw new ScanFailedException(_0); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class ScanNoImageException : BelnoRenException
{
	internal ScanNoImageException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new ScanNoImageException(null, hResult, message);
	}

	ScanNoImageException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public ScanNoImageException()
		:this(null, unchecked((int)0xE1030031), Client.ExceptionStrings.ScanNoImageException)
	{ WriteEvent(); }
	
	public ScanNoImageException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE1030031), Client.ExceptionStrings.ScanNoImageException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030031L, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new ScanNoImageException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class InvalidQueueTypeException : BelnoRenException
{
	internal InvalidQueueTypeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new InvalidQueueTypeException(null, hResult, message);
	}

	InvalidQueueTypeException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public InvalidQueueTypeException(
	   object _0,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE1030032), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.InvalidQueueTypeException, 	   _0))
	{ WriteEvent(_0); }
	
	private void WriteEvent(object _0)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030032L, args, this);
	}

	public static void Assert(bool condition, object _0) { if (!condition) throw new InvalidQueueTypeException(_0); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class NonCommitQueueException : BelnoRenException
{
	internal NonCommitQueueException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new NonCommitQueueException(null, hResult, message);
	}

	NonCommitQueueException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public NonCommitQueueException(
	   object _0,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE1030033), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.NonCommitQueueException, 	   _0))
	{ WriteEvent(_0); }
	
	private void WriteEvent(object _0)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030033L, args, this);
	}

	public static void Assert(bool condition, object _0) { if (!condition) throw new NonCommitQueueException(_0); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class OperationSignOutException : BelnoRenException
{
	internal OperationSignOutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new OperationSignOutException(null, hResult, message);
	}

	OperationSignOutException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public OperationSignOutException()
		:this(null, unchecked((int)0xE1030034), Client.ExceptionStrings.OperationSignOutException)
	{ WriteEvent(); }
	
	public OperationSignOutException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE1030034), Client.ExceptionStrings.OperationSignOutException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030034L, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new OperationSignOutException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class PauseAsCancelException : BelnoRenException
{
	internal PauseAsCancelException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new PauseAsCancelException(null, hResult, message);
	}

	PauseAsCancelException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public PauseAsCancelException()
		:this(null, unchecked((int)0xE1030035), Client.ExceptionStrings.PauseAsCancelException)
	{ WriteEvent(); }
	
	public PauseAsCancelException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE1030035), Client.ExceptionStrings.PauseAsCancelException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030035L, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new PauseAsCancelException(); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class QueueNotFoundException : BelnoRenException
{
	internal QueueNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new QueueNotFoundException(null, hResult, message);
	}

	QueueNotFoundException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public QueueNotFoundException(
	   object _0,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE1030036), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.QueueNotFoundException, 	   _0))
	{ WriteEvent(_0); }
	
	private void WriteEvent(object _0)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030036L, args, this);
	}

	public static void Assert(bool condition, object _0) { if (!condition) throw new QueueNotFoundException(_0); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class SomeFilesFailedException : BelnoRenException
{
	internal SomeFilesFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new SomeFilesFailedException(null, hResult, message);
	}

	SomeFilesFailedException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public SomeFilesFailedException(
	   object _0,
	   System.Exception innerException = null)
		:this(innerException, unchecked((int)0xE1030037), Client.ExceptionStrings.SafeFormat(Client.ExceptionStrings.SomeFilesFailedException, 	   _0))
	{ WriteEvent(_0); }
	
	private void WriteEvent(object _0)
	{
		string[] args = new string[]
		{
			Client.ExceptionStrings.SafeFormat("{0}", _0),
		};
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030037L, args, this);
	}

	public static void Assert(bool condition, object _0) { if (!condition) throw new SomeFilesFailedException(_0); }
}

}

namespace BelnoRen.Client
{
[Serializable]	
[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
[System.Diagnostics.DebuggerNonUserCode()]
[System.Diagnostics.DebuggerStepThrough()]
public sealed	class UserCancelException : BelnoRenException
{
	internal UserCancelException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
	{ }

	internal static System.Exception Create(int hResult, string message)
	{
		return new UserCancelException(null, hResult, message);
	}

	UserCancelException(System.Exception innerException, int hResult, string message)
		: base(message, innerException)
	{
		this.HResult = hResult;
		this.HelpLink = Client.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
	}
	
	public UserCancelException()
		:this(null, unchecked((int)0xE1030038), Client.ExceptionStrings.UserCancelException)
	{ WriteEvent(); }
	
	public UserCancelException(System.Exception innerException)
		:this(innerException, unchecked((int)0xE1030038), Client.ExceptionStrings.UserCancelException)
	{ WriteEvent(); }
	
	private void WriteEvent()
	{
		string[] args = new string[0];
		Client.WriteEvent(Client.EventLogName, Client.EventSourceName, Client.EventCategoryId, EventLogEntryType.Error, 0xC1030038L, args, this);
	}

	public static void Assert(bool condition) { if (!condition) throw new UserCancelException(); }
}

}
