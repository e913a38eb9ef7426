using System;
using System.Collections.Generic;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Interfaces
{
	/// <summary>
	/// Interface defines the mechanism for creating and sending support requests.
	/// </summary>
	public interface ISupportRequest : IDisposable
	{
		string UserEmail
		{
			get;
			set;
		}

		string Description
		{
			get;
			set;
		}

		string ExceptionDetails
		{
			get;
			set;
		}

		/// <summary>
		/// Returns summary information.
		/// </summary>
		string SummaryInfo
		{
			get;
		}

		/// <summary>
		/// Sets an arbitrary property.
		/// </summary>
		/// <param name="name">Name of property.</param>
		/// <param name="value">Value of property.</param>
		void SetValue(string name, string value);

		/// <summary>
		/// Sets an arbitrary property.
		/// </summary>
		/// <param name="name">Name of property.</param>
		/// <param name="value">Value of property.</param>
		/// <param name="showInSummary" />
		void SetValue(string name, string value, bool showInSummary);

		/// <summary>
		/// Retrieves an arbitrary property.
		/// </summary>
		/// <param name="name">Name of property.</param>
		/// <returns>The value of the property or null if it doesn't exist.</returns>
		string GetValue(string name);

		/// <summary>
		/// Attaches a file to the request.
		/// </summary>
		/// <param name="fileName">Resource representing file.</param>
		void AttachFile(string fileName);

		/// <summary>
		/// Attaches a file to the request.
		/// </summary>
		/// <param name="renameFileAs">Name to give the attachment</param>
		/// <param name="fileName">Resource representing file.</param>
		void AttachFile(string renameFileAs, string fileName);

		/// <summary>
		/// Returns a list of file names that are attached to the request.
		/// </summary>
		IEnumerable<ISupportDetailAttachment> Attachments
		{
			get;
		}

		/// <summary>
		/// Sends support request.
		/// </summary>
		/// <param name="progressHandler">Called as request sending progresses.</param>
		void Send(EventHandler<ProgressEventArgs> progressHandler);

		/// <summary>
		/// Saves the support request as a zip file.
		/// </summary>
		/// <param name="fullPath"></param>
		void SaveToFile(string fullPath);
	}

	public interface ISupportDetailAttachment
	{
		string FileName { get; }
		string ReadContents();
	}
}
