using System;
using System.Collections.Generic;
using System.IO;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  /// <summary>
  /// Orders files by creation time, oldest first.
  /// </summary>
  internal class FileCreateTimeComparer : IComparer<FileInfo>
  {
    public int Compare( FileInfo x, FileInfo y )
    {
      return DateTime.Compare( x.CreationTime, y.CreationTime );
    }
  }
}
