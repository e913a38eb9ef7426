/*
 * Declares a disposable queue of note and document work: save, update and delete calls, factory
 * methods that return ExecuteTaskDelegate values for upload, move and download, and read access to
 * the current Note and Contents.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Implementation.Queue
{
    internal interface IWorkQueue:IDisposable
    {
        void SaveNote(NoteInfo note);
        void UpdateDocument(DocInfo document);
        void DeleteDocument(DocInfo document);
        void DeleteDocument(DocInfoInfo[] documents);

        /// <summary>
        /// Each Create method hands back a delegate for the caller to run, instead of returning a
        /// result.
        /// </summary>
        ExecuteTaskDelegate CreateUploadTask(DocUpload document);
        ExecuteTaskDelegate CreateMoveTask(MoveDocument document);
        ExecuteTaskDelegate CreateDownloadTask(DocInfoInfo info, IManagedTempFile file);

        NoteInfo Note { get; }
        DocInfoList Contents { get; }
    }
}
