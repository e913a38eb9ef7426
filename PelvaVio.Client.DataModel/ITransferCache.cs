using System;
using System.Collections.Generic;
using System.IO;
using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.DataModel
{
    /// <summary>
    /// Encrypted copies of the files a user recently uploaded or downloaded, keyed by document and
    /// MD5, so that the same content is not transferred twice.
    /// </summary>
    public interface ITransferCache
    {
        void UploadDocuments(UserCredentials user, IEnumerable<FileUploadData> uploads);
        void UploadDocument(UserCredentials user, NodeResponse.Types.Message node, string filePath, string md5);
        void DownloadDocument(UserCredentials user, NodeResponse.Types.Message node, string filePath, Action<int> progress);
        Stream StreamDocument(UserCredentials user, NodeResponse.Types.Message node);
    }
}
