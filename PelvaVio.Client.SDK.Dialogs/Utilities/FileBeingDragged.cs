/*
 * Presents one or more documents as file-drop data for an outgoing drag. The constructor reserves
 * a uniquely named empty file for each document in a private temp directory. The real content is
 * fetched only when a drop target asks for FileDrop data, and only once. Documents that fail are
 * dropped from the list and reported together, and disposing the object disposes the temp
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using BelnoRen.Client;
using PelvaVio.Client.SDK.Dialogs.IO;
using PelvaVio.Core;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.Dialogs.Utilities
{
	public class FileBeingDragged : IDataObject, IDisposable
	{
		class DocDragInfo
		{
			public IContextDocument Document;
			public string FileName;
		}

		static readonly ILog Logger = LogManager.GetLogger();
		readonly TempDirectory _temp;
		readonly List<DocDragInfo> _files = new List<DocDragInfo>();
		bool _hasDownloaded;

		public FileBeingDragged(params IContextDocument[] documents)
		{
			_temp = new TempDirectory();
			Logger.DebugFormat("Using Temp Path: {0}", _temp.TempPath);

			foreach (var doc in documents)
			{
				// For a name with no dot, a dot is appended and the insert point moves past it:
				// "report" becomes "report." and a copy becomes "report. Copy 1". With "a.pdf" the
				// insert point is 1, giving "a Copy 1.pdf".
				var name = Path.GetFileName(doc.Name);
				var dotLocation = name.LastIndexOf('.');
				if (dotLocation < 0)
				{
					dotLocation = name.Length + 1;
					name = name + '.';
				}
				var path = Path.Combine(_temp.TempPath, name);

				int copy = 0;
				while (File.Exists(path))
				{
					Logger.DebugFormat("File already exists: {0}", path);
					// The suffix is always inserted into the base name, so numbers don't stack:
					// the tries are "a Copy 1.pdf", then "a Copy 2.pdf".
					var copyName = name.Insert(dotLocation, string.Format(" Copy {0}", ++copy));
					path = Path.Combine(_temp.TempPath, copyName);
				}

				var info = new DocDragInfo();
				info.Document = doc;
				info.FileName = path;
				// The empty placeholder claims the name, so a later document with the same name
				// gets a Copy suffix.
				File.WriteAllBytes(path, new byte[0]);
				_files.Add(info);
			}
		}

		/// <summary>
		/// The lock and flag make the download run once, however often GetData is called. The loop
		/// walks backwards so that RemoveAt never shifts entries it has yet to visit. Documents
		/// over 10,485,760 bytes are refused.
		/// </summary>
		void DownloadFiles()
		{
			lock (this)
			{
				if (_hasDownloaded) return;
				_hasDownloaded = true;

				using (Logger.Start("Downloading {0} files for drop", _files.Count))
				{
					var sb = new StringBuilder();
					for (int index = _files.Count - 1; 0 <= index; --index)
					{
						var dragInfo = _files[index];
						try
						{
							if (dragInfo.Document.Size > (1024 * 1024 * 10))
							{
								throw new FileTooBigException();
							}

							var progress = new ProgressMonitor();
							dragInfo.Document.SaveAs(dragInfo.FileName, progress);
							FileTransferException.Assert(progress.Succeeded, progress.Message);
						}
						catch (Exception err)
						{
							sb.AppendFormat("Failed to retrieve {0}: {1}", dragInfo.Document.Name, err.Message);
							sb.AppendLine();
							_files.RemoveAt(index);
						}
					}

					if (0 < sb.Length)
					{
						// All failures are reported in one asynchronous error after the loop.
						ExceptionHandling.Instance.OnErrorAsync(sb.ToString(), new Exception(sb.ToString()));
					}
				}
			}
		}

		#region IDataObject Members

		object IDataObject.GetData(Type format)
		{
			return null;
		}

		/// <summary>
		/// Any format other than FileDrop, compared case-insensitively, gives null; FileDrop
		/// triggers the download and returns only the paths that survived it.
		/// </summary>
		object IDataObject.GetData(string format)
		{
			if (!StringComparer.OrdinalIgnoreCase.Equals(format, DataFormats.FileDrop))
			{
				return null;
			}
			DownloadFiles();
			var names = new List<string>();
			foreach (var f in _files)
			{
				names.Add(f.FileName);
			}
			return names.ToArray();
		}

		object IDataObject.GetData(string format, bool autoConvert)
		{
			return ((IDataObject)this).GetData(format);
		}

		bool IDataObject.GetDataPresent(Type format)
		{
			return false;
		}

		bool IDataObject.GetDataPresent(string format)
		{
			if (StringComparer.OrdinalIgnoreCase.Equals(format, DataFormats.FileDrop))
				return true;
			// The "PelvaVio" marker lets FileDropTarget recognise drags from this application and
			// refuse them.
			if (StringComparer.OrdinalIgnoreCase.Equals(format, "PelvaVio"))
				return true;
			return false;
		}

		bool IDataObject.GetDataPresent(string format, bool autoConvert)
		{
			return ((IDataObject)this).GetDataPresent(format);
		}

		/// <summary>
		/// Only FileDrop is listed here, though GetDataPresent also answers true for the marker
		/// format.
		/// </summary>
		string[] IDataObject.GetFormats()
		{
			return new[]
			{
				DataFormats.FileDrop
			};
		}

		string[] IDataObject.GetFormats(bool autoConvert)
		{
			return ((IDataObject)this).GetFormats();
		}

		/// <summary>
		/// The object is read-only; every SetData overload throws.
		/// </summary>
		void IDataObject.SetData(object data)
		{
			throw new NotSupportedException();
		}

		void IDataObject.SetData(Type format, object data)
		{
			throw new NotSupportedException();
		}

		void IDataObject.SetData(string format, object data)
		{
			throw new NotSupportedException();
		}

		void IDataObject.SetData(string format, bool autoConvert, object data)
		{
			throw new NotSupportedException();
		}

		#endregion

		void IDisposable.Dispose()
		{
			if (null != _temp) _temp.Dispose();
		}
	}
}
