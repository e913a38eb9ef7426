/*
 * Wraps a CSV file path: DataFile opens a new reader on it each time it is read, and IsValid
 * checks that the file exists.
 */
using System;
using System.IO;
using LumenWorks.Framework.IO.Csv;
using PelvaVio.Core.Services;
using BelnoRen.Exceptions;
using BelnoRen.Proto;

namespace PelvaVio.Client.Import.Implementation.CsvImport
{
	public class CsvConnection : IDisposable
	{
		public CsvConnection()
		{}

		public CsvConnection(string path)
		{
			DataFilePath = path;
		}

		/// <summary>
		/// Each read of this property opens a new StreamReader, which the caller owns and must
		/// dispose.
		/// </summary>
		public StreamReader DataFile { get { return new StreamReader(DataFilePath); } }
		public string DataFilePath { get; set; }
		public bool IsValid { get { return File.Exists(DataFilePath); } }

		public void Dispose()
		{}
	}
}
