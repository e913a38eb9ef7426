using System;
using System.Runtime.Serialization;

namespace BelnoRen.DataExtraction
{
	#region InvalidPdfFileException

	/// <summary>
	/// A custom exception describing a document that is not a valid PDF file (HRESULT -519700370).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	[System.Diagnostics.DebuggerStepThrough]
	public sealed class InvalidPdfFileException : BelnoRenException
	{
		internal InvalidPdfFileException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new InvalidPdfFileException(null, hResult, message); }

		InvalidPdfFileException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing a document that is not a valid PDF file (HRESULT -519700370).
		/// </summary>
		public string OutputText
		{
			get
			{
				if (Data["OutputText"] is String)
					return (String)Data["OutputText"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing a document that is not a valid PDF file (HRESULT -519700370).
		/// </summary>
		public InvalidPdfFileException(String outputText)
			: this((Exception)null, -519700370, DataExtraction.ExceptionStrings.InvalidPdfFileException_string_OutputText_)
		{
			Data["OutputText"] = outputText;
			WriteEvent(outputText);
		}
		/// <summary>
		/// A custom exception describing a document that is not a valid PDF file (HRESULT -519700370).
		/// </summary>
		public InvalidPdfFileException(String outputText, Exception innerException)
			: this(innerException, -519700370, DataExtraction.ExceptionStrings.InvalidPdfFileException_string_OutputText_)
		{
			Data["OutputText"] = outputText;
			WriteEvent(outputText);
		}
		void WriteEvent(String outputText)
		{
			string[] d = { DataExtraction.ExceptionStrings.SafeFormat("{0}", outputText) };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396014L, d, this);
		}

		/// <summary>
		/// A custom exception describing a document that is not a valid PDF file (HRESULT -519700370).
		/// </summary>
		public static void Assert(bool condition, String outputText)
		{ if (!condition) throw new InvalidPdfFileException(outputText); }

	}

	#endregion // InvalidPdfFileException

	#region ExportTextTimeoutException

	/// <summary>
	/// A custom exception describing timeout happened while exporting text for indexing (HRESULT -519700369).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	public sealed class ExportTextTimeoutException : BelnoRenException
	{
		internal ExportTextTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new ExportTextTimeoutException(null, hResult, message); }

		ExportTextTimeoutException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing timeout happened while exporting text for indexing (HRESULT -519700369).
		/// </summary>
		public ExportTextTimeoutException()
			: this((Exception)null, -519700369, DataExtraction.ExceptionStrings.ExportTextTimeoutException)
		{
			WriteEvent();
		}
		/// <summary>
		/// A custom exception describing timeout happened while exporting text for indexing (HRESULT -519700369).
		/// </summary>
		public ExportTextTimeoutException(Exception innerException)
			: this(innerException, -519700369, DataExtraction.ExceptionStrings.ExportTextTimeoutException)
		{
			WriteEvent();
		}
		void WriteEvent()
		{
			string[] d = new string[] { };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396015L, d, this);
		}

		/// <summary>
		/// A custom exception describing timeout happened while exporting text for indexing (HRESULT -519700369).
		/// </summary>
		public static void Assert(bool condition)
		{ if (!condition) throw new ExportTextTimeoutException(); }

	}

	#endregion // ExportTextTimeoutException

	#region WorkerProcessNotRespondingException

	/// <summary>
	/// A custom exception describing a worker process that is not responding (HRESULT -519700368).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	[System.Diagnostics.DebuggerStepThrough]
	public sealed class WorkerProcessNotRespondingException : BelnoRenException
	{
		internal WorkerProcessNotRespondingException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new WorkerProcessNotRespondingException(null, hResult, message); }

		WorkerProcessNotRespondingException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing a worker process that is not responding (HRESULT -519700368).
		/// </summary>
		public WorkerProcessNotRespondingException()
			: this((Exception)null, -519700368, DataExtraction.ExceptionStrings.WorkerProcessNotRespondingException)
		{
			WriteEvent();
		}
		/// <summary>
		/// A custom exception describing a worker process that is not responding (HRESULT -519700368).
		/// </summary>
		public WorkerProcessNotRespondingException(Exception innerException)
			: this(innerException, -519700368, DataExtraction.ExceptionStrings.WorkerProcessNotRespondingException)
		{
			WriteEvent();
		}
		void WriteEvent()
		{
			string[] d = new string[] { };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396016L, d, this);
		}

		/// <summary>
		/// A custom exception describing a worker process that is not responding (HRESULT -519700368).
		/// </summary>
		public static void Assert(bool condition)
		{ if (!condition) throw new WorkerProcessNotRespondingException(); }

	}

	#endregion // WorkerProcessNotRespondingException

	#region WorkerProcessesBusyException

	/// <summary>
	/// A custom exception describing worker processes that are still busy (HRESULT -519700367).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	[System.Diagnostics.DebuggerStepThrough]
	public sealed class WorkerProcessesBusyException : BelnoRenException
	{
		internal WorkerProcessesBusyException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new WorkerProcessesBusyException(null, hResult, message); }

		WorkerProcessesBusyException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing worker processes that are still busy (HRESULT -519700367).
		/// </summary>
		public WorkerProcessesBusyException()
			: this((Exception)null, -519700367, DataExtraction.ExceptionStrings.WorkerProcessesBusyException)
		{
			WriteEvent();
		}
		/// <summary>
		/// A custom exception describing worker processes that are still busy (HRESULT -519700367).
		/// </summary>
		public WorkerProcessesBusyException(Exception innerException)
			: this(innerException, -519700367, DataExtraction.ExceptionStrings.WorkerProcessesBusyException)
		{
			WriteEvent();
		}
		void WriteEvent()
		{
			string[] d = new string[] { };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396017L, d, this);
		}

		/// <summary>
		/// A custom exception describing worker processes that are still busy (HRESULT -519700367).
		/// </summary>
		public static void Assert(bool condition)
		{ if (!condition) throw new WorkerProcessesBusyException(); }

	}

	#endregion // WorkerProcessesBusyException

	#region DirectoryMissingException

	/// <summary>
	/// A custom exception describing missing directory for worker processes (HRESULT -519700366).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	public sealed class DirectoryMissingException : BelnoRenException
	{
		internal DirectoryMissingException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new DirectoryMissingException(null, hResult, message); }

		DirectoryMissingException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing missing directory for worker processes (HRESULT -519700366).
		/// </summary>
		public string Directory
		{
			get
			{
				if (Data["Directory"] is String)
					return (String)Data["Directory"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing missing directory for worker processes (HRESULT -519700366).
		/// </summary>
		public DirectoryMissingException(
			String directory, 
			Exception innerException = null)
			: this(innerException, -519700366, DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.DirectoryMissingException_string_Directory_, directory))
		{
			Data["Directory"] = directory;
			WriteEvent(directory);
		}
		void WriteEvent(String directory)
		{
			string[] d = { DataExtraction.ExceptionStrings.SafeFormat("{0}", directory) };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396018L, d, this);
		}

		/// <summary>
		/// A custom exception describing missing directory for worker processes (HRESULT -519700366).
		/// </summary>
		public static void Assert(
			bool condition,
			String directory)
		{ if (!condition) throw new DirectoryMissingException(directory); }

	}

	#endregion // DirectoryMissingException

	#region CacheStateException

	/// <summary>
	/// A custom exception describing incorrect state of cache entry (HRESULT -519700365).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	[System.Diagnostics.DebuggerStepThrough]
	public sealed class CacheStateException : BelnoRenException
	{
		internal CacheStateException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new CacheStateException(null, hResult, message); }

		CacheStateException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing incorrect state of cache entry (HRESULT -519700365).
		/// </summary>
		public string EntryId
		{
			get
			{
				if (Data["EntryId"] is String)
					return (String)Data["EntryId"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing incorrect state of cache entry (HRESULT -519700365).
		/// </summary>
		public string StatusExpected
		{
			get
			{
				if (Data["StatusExpected"] is String)
					return (String)Data["StatusExpected"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing incorrect state of cache entry (HRESULT -519700365).
		/// </summary>
		public string StatusFound
		{
			get
			{
				if (Data["StatusFound"] is String)
					return (String)Data["StatusFound"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing incorrect state of cache entry (HRESULT -519700365).
		/// </summary>
		public CacheStateException(
			String entryId, 
			String statusExpected, 
			String statusFound, 
			Exception innerException = null)
			: this(innerException, -519700365, DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.CacheStateException_string_EntryId__string_StatusExpected__string_StatusFound_, entryId, statusExpected, statusFound))
		{
			Data["EntryId"] = entryId;
			Data["StatusExpected"] = statusExpected;
			Data["StatusFound"] = statusFound;
			WriteEvent(entryId, statusExpected, statusFound);
		}
		void WriteEvent(String entryId, String statusExpected, String statusFound)
		{
			string[] d = {
				DataExtraction.ExceptionStrings.SafeFormat("{0}", entryId),
				DataExtraction.ExceptionStrings.SafeFormat("{0}", statusExpected),
				DataExtraction.ExceptionStrings.SafeFormat("{0}", statusFound) };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396019L, d, this);
		}

		/// <summary>
		/// A custom exception describing incorrect state of cache entry (HRESULT -519700365).
		/// </summary>
		public static void Assert(
			bool condition,
			String entryId,
			String statusExpected,
			String statusFound)
		{ if (!condition) throw new CacheStateException(entryId, statusExpected, statusFound); }

	}

	#endregion // CacheStateException

	#region DocumentImageExtractionException

	/// <summary>
	/// A custom exception describing the general image extraction error (HRESULT -519700364).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	[System.Diagnostics.DebuggerStepThrough]
	public sealed class DocumentImageExtractionException : BelnoRenException
	{
		internal DocumentImageExtractionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new DocumentImageExtractionException(null, hResult, message); }

		DocumentImageExtractionException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing the general image extraction error (HRESULT -519700364).
		/// </summary>
		public DocumentImageExtractionException(
			object _0, 
			Exception innerException = null)
			: this(innerException, -519700364, DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.DocumentImageExtractionException, _0))
		{
			WriteEvent(_0);
		}
		void WriteEvent(object _0)
		{
			string[] d = { DataExtraction.ExceptionStrings.SafeFormat("{0}", _0) };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396020L, d, this);
		}

		/// <summary>
		/// A custom exception describing the general image extraction error (HRESULT -519700364).
		/// </summary>
		public static void Assert(
			bool condition,
			object _0)
		{ if (!condition) throw new DocumentImageExtractionException(_0); }

	}

	#endregion // DocumentImageExtractionException

	#region ImageExtractionPendingException

	/// <summary>
	/// A custom exception describing that image extraction is still pending (HRESULT -519700363).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	public sealed class ImageExtractionPendingException : BelnoRenException
	{
		internal ImageExtractionPendingException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new ImageExtractionPendingException(null, hResult, message); }

		ImageExtractionPendingException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing that image extraction is still pending (HRESULT -519700363).
		/// </summary>
		public ImageExtractionPendingException()
			: this((Exception)null, -519700363, DataExtraction.ExceptionStrings.ImageExtractionPendingException)
		{
			WriteEvent();
		}
		/// <summary>
		/// A custom exception describing that image extraction is still pending (HRESULT -519700363).
		/// </summary>
		public ImageExtractionPendingException(Exception innerException)
			: this(innerException, -519700363, DataExtraction.ExceptionStrings.ImageExtractionPendingException)
		{
			WriteEvent();
		}
		void WriteEvent()
		{
			string[] d = new string[] { };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396021L, d, this);
		}

		/// <summary>
		/// A custom exception describing that image extraction is still pending (HRESULT -519700363).
		/// </summary>
		public static void Assert(bool condition)
		{ if (!condition) throw new ImageExtractionPendingException(); }

	}

	#endregion // ImageExtractionPendingException

	#region WorkflowTerminatedException

	/// <summary>
	/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
	/// </summary>
	[Serializable]
	[System.CodeDom.Compiler.GeneratedCode("CSharpTest.Net.Generators", "2.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	public sealed class WorkflowTerminatedException : BelnoRenException
	{
		internal WorkflowTerminatedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal static Exception Create(int hResult, string message)
		{ return new WorkflowTerminatedException(null, hResult, message); }

		WorkflowTerminatedException(Exception innerException, int hResult, string message) : base(message, innerException)
		{
			this.HResult = hResult;
			this.HelpLink = DataExtraction.ExceptionStrings.HelpLinkFormat(this.HResult, this.GetType().FullName);
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public string WorkflowType
		{
			get
			{
				if (Data["WorkflowType"] is String)
					return (String)Data["WorkflowType"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public Guid WorkflowId
		{
			get
			{
				if (Data["WorkflowId"] is Guid)
					return (Guid)Data["WorkflowId"];
				else
					return new Guid();
			}
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public string ExecutionResult
		{
			get
			{
				if (Data["ExecutionResult"] is String)
					return (String)Data["ExecutionResult"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				if (Data["ErrorMessage"] is String)
					return (String)Data["ErrorMessage"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public string ItemDetails
		{
			get
			{
				if (Data["ItemDetails"] is String)
					return (String)Data["ItemDetails"];
				else
					return null;
			}
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public WorkflowTerminatedException(
			String workflowType, 
			Guid workflowId, 
			String executionResult, 
			String errorMessage, 
			String itemDetails, 
			Exception innerException = null)
			: this(innerException, -519700362, DataExtraction.ExceptionStrings.SafeFormat(DataExtraction.ExceptionStrings.WorkflowTerminatedException_string_WorkflowType__Guid_WorkflowId__string_ExecutionResult__string_ErrorMessage__string_ItemDetails_, workflowType, workflowId, executionResult, errorMessage, itemDetails))
		{
			Data["WorkflowType"] = workflowType;
			Data["WorkflowId"] = workflowId;
			Data["ExecutionResult"] = executionResult;
			Data["ErrorMessage"] = errorMessage;
			Data["ItemDetails"] = itemDetails;
			WriteEvent(workflowType, workflowId, executionResult, errorMessage, itemDetails);
		}
		void WriteEvent(String workflowType, Guid workflowId, String executionResult, String errorMessage, String itemDetails)
		{
			string[] d = {
				DataExtraction.ExceptionStrings.SafeFormat("{0}", workflowType),
				DataExtraction.ExceptionStrings.SafeFormat("{0}", workflowId),
				DataExtraction.ExceptionStrings.SafeFormat("{0}", executionResult),
				DataExtraction.ExceptionStrings.SafeFormat("{0}", errorMessage),
				DataExtraction.ExceptionStrings.SafeFormat("{0}", itemDetails) };
			BelnoRen.DataExtraction.DataExtraction.WriteEvent(
				BelnoRen.DataExtraction.DataExtraction.EventLogName,
				BelnoRen.DataExtraction.DataExtraction.EventSourceName,
				BelnoRen.DataExtraction.DataExtraction.EventCategoryId,
				System.Diagnostics.EventLogEntryType.Error, 3238396022L, d, this);
		}

		/// <summary>
		/// A custom exception describing flow breaking exceptions in background processing (HRESULT -519700362).
		/// </summary>
		public static void Assert(
			bool condition,
			String workflowType,
			Guid workflowId,
			String executionResult,
			String errorMessage,
			String itemDetails)
		{ if (!condition) throw new WorkflowTerminatedException(workflowType, workflowId, executionResult, errorMessage, itemDetails); }

	}

	#endregion // WorkflowTerminatedException


}
