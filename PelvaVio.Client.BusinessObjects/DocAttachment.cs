/*
 * Wraps a managed temporary file as a CSLA child business object so that it can sit inside a
 * parent's object graph. Each factory runs the data portal create, which does nothing here, and
 * then attaches a file. The file is a fresh one from the temp file service, one created from a
 * given file name, one with a given extension, or one the caller passes in. The object's identity
 * is the file's path, and Dispose releases the file.
 */
using System;
using PelvaVio.Core.Services;
using Csla;
using System.IO;

namespace PelvaVio.Client.BusinessObjects
{
   [System.Serializable]
   public class DocAttachment : BusinessBase<DocAttachment>, IDisposable
   {
      private IManagedTempFile _file;

      DocAttachment()
      {
         // Marking the object as a child means CSLA expects a parent to save it, rather than
         // having it saved on its own.
         MarkAsChild();
      }

      public IManagedTempFile File
      {
         get
         {
            return _file;
         }
      }

      protected override object GetIdValue()
      {
         // Identity depends on _file, so this only works while a file is attached, not after
         // Dispose.
         return _file.Path;
      }

      public static DocAttachment New()
      {
         DocAttachment docAttachment = DataPortal.Create< DocAttachment>();
         docAttachment._file = PelvaVio.ServiceManager.Instance.Get< IManagedTempFileService>().Create();
         return docAttachment;
      }

      public static DocAttachment New(string filename)
      {
         DocAttachment docAttachment = DataPortal.Create< DocAttachment>();
         docAttachment._file = PelvaVio.ServiceManager.Instance.Get< IManagedTempFileService>().CreateFrom(filename, true);
         return docAttachment;
      }

      public static DocAttachment New( IManagedTempFile file )
      {
         DocAttachment docAttachment = DataPortal.Create< DocAttachment>();
         docAttachment._file = file;
         return docAttachment;
      }

      public static DocAttachment NewExtension(string extension)
      {
         DocAttachment docAttachment = DataPortal.Create<DocAttachment>();
         docAttachment._file = PelvaVio.ServiceManager.Instance.Get<IManagedTempFileService>().CreateWithExtension(extension);
         return docAttachment;
      }

      /// <summary>
      /// RunLocal keeps creation on the client. The empty body means the file is attached by the
      /// factories after the create returns.
      /// </summary>
      [RunLocalAttribute]
      protected override void DataPortal_Create()
      {
      }

      #region IDisposable Members

      public void Dispose()
      {
         if (_file != null)
         {
            _file.Dispose();
            // Clearing the field makes any second Dispose call do nothing.
            _file = null;
         }
      }

      #endregion
   }
}
