/*
 * Serves server documents as a shell file drop whose contents are fetched only when a drop target
 * asks for them. The constructor reserves a uniquely named placeholder for each document in a
 * fresh temp directory. The first FileDrop request to GetData runs DownloadFiles once, removes and
 * reports failed documents, and returns the remaining paths. Only FileDrop is readable, SetData
 * always throws, and disposing releases the temp directory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Crypto;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core;
using PelvaVio.Client.BusinessObjects;
using Csla;
using System.IO;
using PelvaVio.Core.Services;
using BelnoRen.Client;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Common.UI.Controls
{
  public class FileBeingDragged : IDataObject, IDisposable
  {
    static readonly ILog Logger = LogManager.GetLogger();

    /// <summary>
    /// Ties a document to the path given to the drop target and to the managed temp file the
    /// download writes into.
    /// </summary>
    class DocDragInfo
    {
      public DocInfoInfo Document;
      public string FileName;
      public IManagedTempFile TempFile;
    }

    List<DocDragInfo> _files = new List<DocDragInfo>();

    QueueName _queue;
    IManagedTempDirectory _temp;
    bool _hasDownloaded = false;

    public FileBeingDragged(QueueName qName, DocInfoInfo[] documents)
    {
      _temp = ServiceManager.Get<IManagedTempFileService>().CreateDirectory();
      _queue = qName;
      Logger.DebugFormat("Using Temp Path: {0}", _temp.Directory);

      foreach (DocInfoInfo info in documents)
      {
        // Compute the filename to save to.
        var name = info.Name;
        // Appends the extension if it is missing and makes sure a dot exists, since the last dot
        // marks where copy counters go; "Notes" with an empty extension becomes "Notes.".
        if (!name.EndsWith(info.FileExtension))
          name += info.FileExtension;
        if (name.LastIndexOf('.') < 0)
          name += '.';
        int index = name.LastIndexOf('.');
        int counter = 0;

        // Ensure the file doesn't already exist by appending a counter until the file 
        // doesn't exist.
        var fileName = Path.Combine(_temp.Directory, name);
        // Each counter is inserted into the base name, so "Report.pdf" is retried as "Report Copy
        // 1.pdf", then as "Report Copy 2.pdf".
        while (File.Exists(fileName))
        {
          Logger.DebugFormat("File already exists: {0}", fileName);
          var newFileName = name.Insert(index, string.Format(" Copy {0}", ++counter));
          fileName = Path.Combine(_temp.Directory, newFileName);
        }

        // Track this info.
        name = Path.GetFileName(fileName);
        DocDragInfo item = new DocDragInfo()
        {
          Document = info,
          FileName = fileName,
          TempFile = _temp.CreateFileByName(name)

        };
        // An empty placeholder is written now so that a later document with the same name in this
        // batch finds it and gets a counter.
        File.WriteAllBytes(item.TempFile.Path, new byte[0]);
        _files.Add(item);
      }
    }

    void DownloadFiles()
    {
      // The lock and the flag make the download run only once. Repeated or concurrent GetData
      // calls wait, then get the already filtered list.
      lock (this)
      {
        if (_hasDownloaded)
          return;
        _hasDownloaded = true;

        using (var logContext = Logger.Start("Downloading {0} files for drop", _files.Count))
        {
          StringBuilder builder = new StringBuilder();
          for (int i = _files.Count - 1; i >= 0; i--) // enumerating backwards to provide stable enumerations when we remove failures
          {
            var item = _files[i];

            // A document over 10,485,760 bytes is rejected before any download is queued.
            try
            {
              //  If the file is larger than 10 MB, complain.
              if (item.Document.Length > (10 * 1024 * 1024))
                throw new FileTooBigException();

              // Otherwise, queue a download of the document.
              var task = ServiceManager.Instance.Get<IQueueManager>().CreateDownloadTask(_queue, item.Document, item.TempFile);
              // Blocks this thread until the queued download task completes.
              var waitTask = new WaitOnComplete(task);
              waitTask.Wait();

              // If the check sum is specified, make sure it is equal.
              if (item.Document.MD5CheckSum != null && Hash.ComputeMD5(item.FileName) != item.Document.MD5CheckSum)
                throw new FileCorruptedException();
            }
            catch (Exception ex)
            {
              // Some failure occured. Let it be known in a summary.
              builder.AppendFormat("Failed to retrieve {0}: {1}", item.Document.Name, ex.Message);
              builder.AppendLine();

              // We need to remove it from the available names to queue.
              _files.RemoveAt(i);
            }
          }

          // All failures are sent as one asynchronous error whose message lists each failed
          // document on its own line.
          if (builder.Length > 0)
            ExceptionHandling.Instance.OnErrorAsync(builder.ToString(), new Exception(builder.ToString()));
        }
      }
    }

    object IDataObject.GetData(Type format)
    {
      return null;
    }

    object IDataObject.GetData(string format)
    {
      if (!StringComparer.OrdinalIgnoreCase.Equals(format, DataFormats.FileDrop))
        return null;

      // Downloading here instead of in the constructor delays the transfer until a target actually
      // requests the files.
      DownloadFiles();

      var files = new List<string>();
      foreach (var info in _files)
        files.Add(info.FileName);
      // The paths are those computed in the constructor, minus any document whose download failed.
      return files.ToArray();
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
      // The "PelvaVio" format marks drags that come from this client so its own drop targets can
      // refuse them, yet GetFormats lists only FileDrop.
      if (StringComparer.OrdinalIgnoreCase.Equals(format, "PelvaVio"))
        return true;
      return false;
    }

    bool IDataObject.GetDataPresent(string format, bool autoConvert)
    {
      return ((IDataObject)this).GetDataPresent(format);
    }

    string[] IDataObject.GetFormats()
    {
      // Only FileDrop is listed, which matches what GetData can return.
      return new string[] { DataFormats.FileDrop };
    }

    string[] IDataObject.GetFormats(bool autoConvert)
    {
      return ((IDataObject)this).GetFormats();
    }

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

    /// <summary>
    /// Dispose is implemented explicitly, so it is reachable only through an IDisposable reference;
    /// a second call finds _temp null and does nothing.
    /// </summary>
    void IDisposable.Dispose()
    {
      if (_temp != null)
        _temp.Dispose();
      _temp = null;
    }
  }
}
