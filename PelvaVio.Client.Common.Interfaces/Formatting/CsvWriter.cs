/*
 * Writes comma-separated rows to a TextWriter, quoting values that need it. With the parameterless
 * constructor the text builds up in a StringWriter, which ToString returns.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PelvaVio.Client.Common.Interfaces.Formatting
{
	public class CsvWriter : IDisposable
	{
		private readonly TextWriter _wtr;
		public CsvWriter() : this(new StringWriter()) {}
		
		public CsvWriter(TextWriter wtr)
		{
			_wtr = wtr;
		}
		 
		/// <summary>
		/// Disposes the wrapped writer too, so a caller-supplied writer can't be used after this.
		/// </summary>
		public void Dispose()
		{
			_wtr.Dispose();
		}

		public override string ToString()
		{
			return _wtr.ToString();
		}
		 
		public TextWriter TextWriter
		{
			get { return _wtr; }
		}
		 
		public void WriteRow(params string[] row)
		{
			WriteRow((IEnumerable<string>)row);
		}
		 
		/// <summary>
		/// Commas go only between values and every call ends the line: WriteRow("a", "b") writes
		/// a,b and an empty row writes just a line break. A null value throws
		/// NullReferenceException.
		/// </summary>
		public void WriteRow(IEnumerable<string> row)
		{
			bool firstTime = true;
			foreach (string valueItem in row) {
				if (!firstTime) {
					_wtr.Write(',');
				}
				firstTime = false;
				// A value with a quote, comma or line break is quoted and its quotes doubled: a,"b is written
				// as "a,""b".
				if (valueItem.IndexOfAny(new[] { '"', ',', '\r', '\n' }) != -1) {
					_wtr.Write("\"{0}\"", valueItem.Replace("\"", "\"\""));
				} else {
					_wtr.Write(valueItem);
				}
			}
			_wtr.WriteLine();
		}
	}
}
