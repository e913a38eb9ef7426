/*
 * ExceptionContext keeps case-insensitive name/value details for exceptions in two maps: a global
 * one shared by all threads and a per-thread one that Add builds as a copy of the current map plus
 * new entries. Add returns a handle whose Dispose puts back the map that was current before it, so
 * handles should be disposed on the same thread and in reverse order of creation. ToDictionary
 * hands out a copy of whichever map is current. DataExtractionService formats text with
 * string.Format and passes it to DataExtraction's logging and service calls.
 */
using System;
using System.Collections.Generic;
using System.Security;
using BelnoRen.DataExtraction;
#pragma warning disable 1591

namespace BelnoRen
{
	public static class ExceptionContext
	{
		/// <summary>
		/// Shared by every thread; only SetGlobal writes to it.
		/// </summary>
		static readonly Dictionary<string, string> GlobalInfo = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Each thread gets its own value; null means no Add is active and readers fall back to
		/// GlobalInfo.
		/// </summary>
		[ThreadStatic] static Dictionary<string, string> _contextInfo;

		/// <summary>Sets a value that remains for the lifetime of the application domain</summary>
		public static void SetGlobal(ExceptionField name, string value)
		{ SetGlobal(name.ToString(), value); }

		/// <summary>Sets a value that remains for the lifetime of the application domain</summary>
		public static void SetGlobal(string name, string value)
		{
			if (!string.IsNullOrEmpty(name))
			{
				// A null or empty value removes the key rather than storing an empty entry.
				if (string.IsNullOrEmpty(value))
					GlobalInfo.Remove(name);
				else
					GlobalInfo[name] = value;
			}
		}

		/// <summary>Adds temporary additional information to all exceptions created on this thread</summary>
		public static IThreadExceptionContext Add(ExceptionField name, string value)
		{ return Add(new KeyValuePair<string, string>(name.ToString(), value)); }

		/// <summary>Adds temporary additional information to all exceptions created on this thread</summary>
		static IThreadExceptionContext Add(params KeyValuePair<string, string>[] entries)
		{
			// Copies the current map, so SetGlobal changes made later are not seen while this
			// context is active.
			var info = new Dictionary<string, string>(_contextInfo ?? GlobalInfo, StringComparer.OrdinalIgnoreCase);
			foreach (KeyValuePair<string, string> value in entries ?? new KeyValuePair<string, string>[0])
			{
				if (!string.IsNullOrEmpty(value.Key))
					info[value.Key] = value.Value;
			}
			// Keeps the previous map, which may be null, so Dispose can restore it.
			var saved = new RestoreState(_contextInfo);
			_contextInfo = info;
			return saved;
		}

		private class RestoreState : IThreadExceptionContext
		{
			public RestoreState(Dictionary<string, string> contextInfo) { _savedInfo = contextInfo; }

			bool _disposed;
			readonly Dictionary<string, string> _savedInfo;

			public void Dispose()
			{
				// A second Dispose does nothing.
				if (!_disposed)
					_contextInfo = _savedInfo;
				_disposed = true;
			}

			public IThreadExceptionContext Add(ExceptionField name, string value)
			{
				// Edits whatever map is current on this thread, which may belong to a later Add.
				if (_contextInfo != null)
				{
					if (string.IsNullOrEmpty(value))
						_contextInfo.Remove(name.ToString());
					else
						_contextInfo[name.ToString()] = value;
				}
				return this;
			}
		}

		/// <summary>
		/// Leaves existing handles intact; disposing one afterwards restores its saved map.
		/// </summary>
		public static void Clear()
		{ _contextInfo = null; }

		public static IDictionary<string, string> ToDictionary()
		{ return new Dictionary<string, string>(_contextInfo ?? GlobalInfo, StringComparer.OrdinalIgnoreCase); }
		
	}

	public static class DataExtractionService
	{
		public static void ServiceStarted(string name)
		{ BelnoRen.DataExtraction.DataExtraction.ServiceStarted(name); }

		public static void ServiceStopped(string name)
		{ BelnoRen.DataExtraction.DataExtraction.ServiceStopped(name); }

		public static void WriteMessage(string format, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				try
				{
					format = string.Format(format, args);
				}
				catch(Exception ex)
				{
					// For example, format "{1}" with one argument throws, and the raw "{1}" is
					// logged with the error text appended.
					format = string.Format("{0} : format error {1}", format, ex.Message);
				}
			}
			BelnoRen.DataExtraction.DataExtraction.WriteMessage(format);
		}
		public static void WriteWarning(string format, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				try
				{
					format = string.Format(format, args);
				}
				catch (Exception ex)
				{
					format = string.Format("{0} : format error {1}", format, ex.Message);
				}
			}
			BelnoRen.DataExtraction.DataExtraction.WriteWarning(format);
		}
		public static void WriteError(string format, params object[] args)
		{
			if (args != null && args.Length > 0)
			{
				try
				{
					format = string.Format(format, args);
				}
				catch (Exception ex)
				{
					format = string.Format("{0} : format error {1}", format, ex.Message);
				}
			}
			BelnoRen.DataExtraction.DataExtraction.WriteError(format);
		}
	}
}
