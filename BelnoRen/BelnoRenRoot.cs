using System;
using System.Diagnostics.CodeAnalysis;

namespace BelnoRen 
{
	/// <summary>
	/// The registered event source names
	/// </summary>
	public enum EventSources
	{
		/// <summary>
		/// Members are numbered from 0 in declaration order. Reordering changes their numeric
		/// values.
		/// </summary>
		BelnoRen,
		BelnoRenAppServer,
		BelnoRenPortal,
		BelnoRenInternalPortal,
		BelnoRenFileServer,
		BelnoRenWebDAV,
		BelnoRenWebService,
		BelnoRenClient,
		BelnoRenExtractionServices,
		/// <summary>
		/// Passed by the shared error handler, which runs in every program; the event is written
		/// under a source of this name, which the Installer registers like the others.
		/// </summary>
		All,
		/// <summary>
		/// Passed by the client's last-chance handler; written like All.
		/// </summary>
		Both
	}

	/// <summary>
	/// Named exception fields that can be accessed via an IThreadExceptionContext
	/// </summary>
	public enum ExceptionField
	{
		/// <summary>
		/// Numbered from 0 by position. Appending keeps existing values stable, while inserting
		/// shifts them.
		/// </summary>
		HResult,
		HelpLink,
		ExceptionGuid,
		ExcpetionType,
		BaseExcpetion,
		RaisedFrom,
		Location,
		Caller,
		Username,
		Client,
		Reserved0,
		Reserved1,
		Reserved2,
		Reserved3,
		CustomText,
		/// <summary>
		/// Last follows every real field, so it equals their count (15) and can serve as a bound.
		/// </summary>
		Last,
		/// <summary>
		/// Fields after Last have no fixed insert of their own; the event log gathers them into
		/// %15 with the other extended fields.
		/// </summary>
		Method,
		ClientId,
		ClientVersion
	}

	/// <summary>
	/// Allows you to add additional information that will be added to excpetions
	/// raised while this context is current.
	/// </summary>
	public interface IThreadExceptionContext : IDisposable
	{
		/// <summary>
		/// Adds the named field to the exception state for the current thread
		/// </summary>
		/// <param name="name">The field name to place in the exception.</param>
		/// <param name="value">The value to associate with the name.</param>
		IThreadExceptionContext Add(ExceptionField name, string value);
	}
}
