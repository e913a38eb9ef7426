/*
 * Adapts a stored document record for backup listings, reporting the record's creation time as the
 * backup time and its name as the image name.
 */
using System;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  internal class BackupImage : IBackupImage
  {
    private DocInfoInfo _doc;

    internal BackupImage( DocInfoInfo doc )
    {
      _doc = doc;
    }

    internal DocInfoInfo Doc
    {
      get { return _doc; }
    }
 
    public DateTime BackupTime
    {
      get { return _doc.CreatedOn; }
    }

    public string Name
    {
      get { return _doc.Name; }
    }
  }
}
