/*
 * Makes a control accept files dropped from the shell, or attachments dragged out as file group
 * descriptors, and raises FileDrop with the resulting files and directories. DragEnter decides
 * whether a copy is offered. On drop, shell paths are passed on as they are, while attachment
 * streams are first written into a temporary directory. DragFiles can veto a drop by changing the
 * effect, and exceptions in either handler are logged and set the effect to None.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Core.Log;
using System.IO;
using PelvaVio.Core.Services;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Client;

namespace PelvaVio.Client.Common.UI.Controls
{
  public class FileDropTarget
  {
    static readonly ILog Logger = LogManager.GetLogger();

    private Control _dropTarget;

    /// <summary>
    /// An optional callback that receives the drag arguments on enter and on drop; on drop, leaving
    /// Effect at anything but Copy cancels the drop.
    /// </summary>
    public EventHandler<DragEventArgs> DragFiles = null;

    public event EventHandler<FileDropEventArgs> FileDrop;

    public FileDropTarget(Control dropTarget)
    {
      _dropTarget = dropTarget;
      _dropTarget.DragEnter += new DragEventHandler(Do_DragEnter);
      _dropTarget.DragDrop += new DragEventHandler(Do_DragDrop);
      // Failure to enable dropping is logged instead of thrown, and the handlers stay attached.
      try
      {
        _dropTarget.AllowDrop = true;
      }
      catch (Exception ex)
      {
        LogManager.GetLogger().Error(ex);
      }
    }

    void Do_DragEnter(object sender, DragEventArgs e)
    {
      try
      {
        // Accepts shell file drops and dragged mail attachments (file group descriptors), but
        // never drags carrying the "PelvaVio" marker.
        if (FileDrop != null &&
            (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("FileGroupDescriptor") || e.Data.GetDataPresent("FileGroupDescriptorW"))
            && !e.Data.GetDataPresent("PelvaVio"))
        {
          e.Effect = DragDropEffects.Copy;
          if (DragFiles != null)
            DragFiles(sender, e);
        }
        else
          e.Effect = DragDropEffects.None;
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
        e.Effect = DragDropEffects.None;
      }
    }

    private void Do_DragDrop(object sender, DragEventArgs e)
    {
      try
      {
        Internal_DragDrop(sender, e);
      }
      catch (Exception ex)
      {
        // Any failure while extracting or handling the drop ends here, including a byte count that
        // does not match the declared size, and the drop reports no effect.
        Logger.Error(ex);
        e.Effect = DragDropEffects.None;
      }
    }

    private void Internal_DragDrop(object sender, DragEventArgs e)
    {
      if (FileDrop != null && !e.Data.GetDataPresent("PelvaVio"))
      {
        e.Effect = DragDropEffects.Copy;
        if (DragFiles != null)
          DragFiles(sender, e);

        // This check comes after DragFiles runs so that the callback can refuse the drop.
        if (e.Effect != DragDropEffects.Copy)
          return;

        List<string> dirs = new List<string>();
        List<string> files = new List<string>();
        using (IManagedTempDirectory tempdir = ServiceManager.Get<IManagedTempFileService>().CreateDirectory())
        {
          if (e.Data.GetDataPresent(DataFormats.FileDrop))
          {
            string[] files1 = e.Data.GetData(DataFormats.FileDrop) as string[];

            // A FileDrop entry that is not a string array ends the drop without raising the event.
            if (files1 == null)
              return;

            foreach (string s in files1)
            {
              try
              {
                // Paths that are neither an existing file nor an existing directory, or that throw
                // while being checked, are skipped silently.
                if (File.Exists(s))
                  files.Add(s);
                else if (Directory.Exists(s))
                  dirs.Add(s);
              }
              catch { }
            }
          }
          else if (e.Data.GetDataPresent("FileGroupDescriptor") || e.Data.GetDataPresent("FileGroupDescriptorW"))
          {
            OutlookDropObject obj = new OutlookDropObject(e.Data);
            Win32.FILEGROUPDESCRIPTORA groupDescriptor = (Win32.FILEGROUPDESCRIPTORA)obj.GetData("FileGroupDescriptorW");
            Stream[] contents = (Stream[])obj.GetData("FileContents");
            try
            {
              // Only items that have both a descriptor and a content stream are extracted.
              for (int i = 0; i < Math.Min(groupDescriptor.cItems, contents.Length); i++)
              {
                var desc = groupDescriptor.fgd[i];

                // Leading dots and separators are stripped and each path segment is made
                // file-system compatible, so the attachment's relative folders are recreated
                // beneath the temp directory.
                string fileName = desc.cFileName.TrimStart('.', '\\', '/');
                string[] path = fileName.Split(new char[] { '/', '\\' });
                for (int j = 0; j < path.Length; j++)
                  path[j] = FileSystemCompatibleName.FixName(path[j]);

                if (path.Length > 1)
                  Directory.CreateDirectory(Path.Combine(tempdir.Directory, String.Join("\\", path, 0, path.Length - 1)));

                using (Stream s = contents[i])
                {
                  if (s != null)
                  {
                    string destinationFile = Path.Combine(tempdir.Directory, String.Join("\\", path));

                    // A name clash is resolved by numbering from 2, so "a.txt" becomes "a
                    // (2).txt", with attempts going up to "a (127).txt".
                    if (File.Exists(destinationFile))
                    {
                      string extension = Path.GetExtension(destinationFile);
                      destinationFile = Path.ChangeExtension(destinationFile, null);
                      for (int ix = 2; ix < 128; ix++)
                      {
                        string proposed = String.Format("{0} ({1}){2}", destinationFile, ix, extension);
                        if (!File.Exists(proposed))
                        {
                          destinationFile = proposed;
                          break;
                        }
                      }
                    }

                    using (FileStream fs = File.Create(destinationFile))
                    {
                      // copy the loaded content to our temp file
                      byte[] buff = new byte[0x10000];
                      // Copies in 64 KiB chunks while counting the bytes for the size check below.
                      long transferredBytes = 0;
                      int read;
                      while ((read = s.Read(buff, 0, buff.Length)) != 0)
                      {
                        fs.Write(buff, 0, read);
                        transferredBytes += read;
                      }

                      // Ensure we were given all the bytes.
                      if ((desc.dwFlags & Win32.FILEDESCRIPTORFLAGS.FD_FILESIZE) != 0 && transferredBytes != desc.FileSize())
                        throw new IOException();

                      fs.Flush();
                    }
                  }
                }
              }
            }
            finally
            {
              // Every content stream is disposed here, including any the loop never reached; null
              // entries are passed over by using.
              foreach (Stream s in contents)
                using (s)
                { }
            }

            // Only top-level entries of the temp directory are reported, so nested attachment
            // folders arrive as directories.
            dirs.AddRange(Directory.GetDirectories(tempdir.Directory));
            files.AddRange(Directory.GetFiles(tempdir.Directory));
          }

          if (files.Count == 0 && dirs.Count == 0)
            return;

          bool enabled = true;
          var dropForm = (Form)null;
          try
          {
            // The owning form is disabled while handlers run, which blocks input; failure to find
            // the form is ignored, and its previous Enabled state is restored afterwards.
            dropForm = _dropTarget.FindForm();
            enabled = dropForm.Enabled;
            dropForm.Enabled = false;
          }
          catch
          {
          }

          try
          {
            // The handler runs inside the using block, so the temp directory holding the extracted
            // attachments is disposed as soon as the handler returns.
            FileDrop(_dropTarget, new FileDropEventArgs(e, dirs, files));
          }
          finally
          {
            try
            {
              if (dropForm != null)
                dropForm.Enabled = enabled;
            }
            catch
            {
            }
          }
        }
      }
    }
  }
}
