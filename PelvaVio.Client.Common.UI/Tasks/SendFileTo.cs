/*
 * Builds the list of targets for sending a file by scanning the user's Send To folder once, when
 * the shared instance is created. Visible, non-system files there are turned into entries:
 * shortcuts become executable entries that pass the file as a quoted argument, and other files
 * take the drop handler registered for their extension. Entries that cannot execute, or whose
 * lookup throws, are left out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Shell32;

namespace PelvaVio.Client.Common.UI.Tasks {
  public class SendFileTo {
    private readonly DirectoryInfo _folder;
    private ReadOnlyCollection<OpenWithEntry> _entries;

    public SendFileTo() {
      // Starts empty so Entries is never null, even if Rebuild throws before it assigns.
      _entries = new ReadOnlyCollection<OpenWithEntry>(new List<OpenWithEntry>());
      _folder = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.SendTo));
      Rebuild();
    }

    public static readonly SendFileTo Singleton = new SendFileTo();

    public ICollection<OpenWithEntry> Entries {
      get { return _entries; }
    }
    private void Rebuild() {
      List<OpenWithEntry> e = new List<OpenWithEntry>();
      try {
        foreach (FileInfo file in _folder.GetFiles()) {
          if ((file.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0
            && !StringComparer.OrdinalIgnoreCase.Equals(".DeskLink", file.Extension)
            && file.Name.IndexOf("(create shortcut)", StringComparison.OrdinalIgnoreCase) < 0) {
            OpenWithEntry entry = FromFile(file);
            if (entry != null && entry.CanExecute) {
              e.Add(entry);
            }
          }
        }
        // Assigned only after the whole scan finishes; if enumerating the folder throws, the
        // earlier collection stays.
        _entries = new ReadOnlyCollection<OpenWithEntry>(e);
      } catch {
      }
    }

    private static OpenWithEntry FromFile(FileInfo file) {
      try {
        string ext = file.Extension;
        if (StringComparer.OrdinalIgnoreCase.Equals(ext, ".lnk")) {
          string path, args, start;
          if (GetShortcutInfo(file.FullName, out path, out args, out start)) {
            // The shortcut's own arguments come first, then the file in quotes; arguments "-n"
            // give "-n \"%1\"". The working directory is not used.
            return new OpenWithEntry(file.Name, file.FullName, Path.GetFileNameWithoutExtension(file.Name), OpenWithEntry.ExecType.Exe,
              path, args + " \"%1\"");
          }
        } else {
          OpenWithInfo info = OpenWithInfo.CreateFromExtension(file.Extension);
          foreach (OpenWithEntry entry in info.Entries) {
            // Only the first Drop-type handler is taken, renamed to the Send To file's name
            // without extension.
            if (entry.ExecuteType == OpenWithEntry.ExecType.Drop) {
              return entry.Rename(Path.GetFileNameWithoutExtension(file.Name));
            }
          }
        }
      } catch {
      }
      return null;
    }

    public static bool GetShortcutInfo(string shortcutFilename, out string target, out string arguments, out string startDir) {
      try {
        string pathOnly = Path.GetDirectoryName(shortcutFilename);
        string filenameOnly = Path.GetFileName(shortcutFilename);

        Shell32.Shell shell = new Shell32.Shell();
        Shell32.Folder folder = shell.NameSpace(pathOnly);
        Shell32.FolderItem folderItem = folder.ParseName(filenameOnly);
        if (folderItem != null) {
          // If the item is not a shell link, link is null and the exception below makes the method
          // return false.
          Shell32.ShellLinkObject link = folderItem.GetLink as Shell32.ShellLinkObject;

          target = OpenWithEntry.PlatformFilePath(link.Path);
          arguments = link.Arguments;
          startDir = link.WorkingDirectory;
          // Any failure, here or by exception, leaves all three outputs null.
          return File.Exists(target) && arguments != null && startDir != null;
        }
      } catch {
      }
      target = null;
      arguments = null;
      startDir = null;
      return false;
    }
  }
}
