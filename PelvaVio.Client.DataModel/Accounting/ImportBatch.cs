/*
 * Runs one import batch against the server. Upload sends the manifest built by ImportManifestInfo
 * with PUT and polls the job node that comes back. It then uploads each file the server lists and
 * reports the result to that job's log. Close posts an end-batch request and marks the cached node
 * Complete locally. It also deletes the batch when this instance never called Upload, a fact kept
 * in the shared _hasActivity flag. Upload failures are logged, reported to the job log and
 * rethrown, while OperationCanceledException passes straight through every handler.
 */
using System;
using System.Linq;
using BelnoRen;
using BelnoRen.Client;
using BelnoRen.Rest;
using BelnoRen.Proto;
using BelnoRen.Core;
using System.Collections.Generic;
using BelnoRen.Net.Http;
using System.ComponentModel;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.DataModel.Accounting
{
  public class ImportBatch : RestObject
  {
    /// <summary>
    /// AccountId reads the Uri segment at index RootPath.Count, which is the segment right after
    /// the root path's own segments.
    /// </summary>
    internal static readonly AbsolutePath RootPath = new AbsolutePath("/nodes/migration-batch");
    private static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

    /// <summary>
    /// Upload sets this to true and never resets it. Close reads it to decide whether to delete an
    /// unused batch.
    /// </summary>
    private bool _hasActivity;

    internal ImportBatch(RestConnection conn, AbsolutePath uri) : base(conn, uri) { }

    internal ImportBatch(RestConnection conn, NodeResponse.Types.Message node)
      : base(conn, node)
    { }

    public override string Id => Node.Name;
    public override string Name => Id;
    /// <summary>
    /// Used only in log messages.
    /// </summary>
    private string AccountId => Uri[RootPath.Count];

    /// <summary>
    /// Reads the cached node. Close updates that node locally, so no re-fetch is needed after
    /// closing.
    /// </summary>
    public bool IsClosed => Node.MigrationBatch.Status == MigrationBatch.Types.MigrationBatchStatus.Complete;

    public bool HighPriority { get; set; }

    public void Close()
    {
      if (!IsClosed)
      {
        // The request carries only an empty EndBatch message.
        var request = new ImportBatchRequest.Builder().SetEndBatch(new ImportBatchRequest.Types.EndBatch.Builder()).Build();
        try
        {
          // The local status is set to Complete only after the POST returns. If the POST throws,
          // nothing changes and the exception is only logged as a warning.
          Connection.FetchItemBypassCache(this.Uri, new NodeOptions(), HttpMethods.POST, request);
          RefreshWith(Node.ToBuilder().SetMigrationBatch(Node.MigrationBatch.ToBuilder().SetStatus(MigrationBatch.Types.MigrationBatchStatus.Complete).Build()).Build());
          // A batch that never had an Upload call on this instance is removed once it is closed.
          if (!_hasActivity)
            Delete();
        }
        catch (Exception e) { Logger.Warn(e); }
      }
    }

    public void Upload(ImportManifestInfo contents, EventHandler<ProgressChangedEventArgs> progress)
    {
      // Set before anything can fail, so a batch whose upload failed is still kept when Close
      // runs.
      _hasActivity = true;
      Logger.InfoFormat("Begin batch import for [{0}/{1}] ({2})", this.AccountId, this.Id, contents.ClientName);
      try
      {
        var manifest = contents.Build();
        var request = new ImportBatchRequest.Builder { ImportManifest = manifest }.Build();
        // The PUT response's Uri is the job node that is polled and later given the end-of-log
        // report.
        var jobUri = new AbsolutePath(Connection.FetchItemBypassCache(this.Uri, new NodeOptions(), HttpMethods.PUT, request).Uri);
        Logger.DebugFormat("Batch {3} created for ({2})", this.AccountId, this.Id, contents.ClientName, jobUri.Last);

        progress(this, new ProgressChangedEventArgs(0, string.Format("Creating folders and files for {0}", contents.ClientName)));

        var last = DateTime.UtcNow;
        var job = Connection.PollNode(jobUri, new NodeOptions { IncludeExtendedProperties = true },
          n =>
          {
            // The callback runs on every poll but sends the waiting message at most once every 30
            // seconds. It returns true while the job status is Pending or Started.
            if ((DateTime.UtcNow - last).TotalSeconds >= 30)
            {
              last = DateTime.UtcNow;
              progress(this, new ProgressChangedEventArgs(0, "Waiting for BelnoRen..."));
            }
            return n.MigrationExProperties.Status == MigrationLogEntry.Types.MigrationLogStatus.Pending
              || n.MigrationExProperties.Status == MigrationLogEntry.Types.MigrationLogStatus.Started;
          }
        , TimeSpan.FromHours(6), TimeSpan.FromSeconds(30));

        // Any status other than ReadyForUpload after polling is a failure. The message uses
        // ErrorDetail.ErrorText, or the status name when that text is empty.
        if (job.MigrationExProperties.Status != MigrationLogEntry.Types.MigrationLogStatus.ReadyForUpload)
        {
          Logger.WarnFormat("Failed to initiate transfer: {0}", job);
          var error = string.Format("Client import failed, reason = {0}", string.IsNullOrEmpty(job.MigrationExProperties.ErrorDetail.ErrorText) ? job.MigrationExProperties.Status.ToString() : job.MigrationExProperties.ErrorDetail.ErrorText);
          throw new CreateUploadFailedException(error);
        }

        try
        {
          progress(this, new ProgressChangedEventArgs(0, string.Format("Retrieving folders and files for {0}", contents.ClientName)));
          // ToArray fetches all children once, 1000 per page, with extended properties, before any
          // upload begins.
          var files = Connection.FetchChildren(job, false, o =>
          {
            o.Children = 1;
            o.PerPage = 1000;
            o.IncludeExtendedProperties = true;
          }).ToArray();
          Logger.DebugFormat("Batch {0} ({1}) ready, status = {2}, count = {3}", jobUri.Last, contents.ClientName, job.MigrationExProperties.Status, files.Length);

          // Keyed by manifest file Id with ordinal comparison, and ToDictionary throws on a
          // duplicate Id. Entries are removed as files are processed, so whatever remains at the
          // end was never attempted.
          var sourceFileMap = contents.Files.ToDictionary(f => f.Id, StringComparer.Ordinal);
          var failedFiles = 0;
          // Summing Length reads each local file's size from disk the first time it is needed.
          long completedLength = 0, totalLength = sourceFileMap.Values.Sum(f => f.Length);
          var transferMgr = ServiceManager.Get<ITransferManager>();
          foreach (var nodeInfo in files)
          {
            var uploadUri = nodeInfo.FileExProperties.UploadUri;
            ManifestFile item;
            // A server entry whose ExternalId is not in the map, or that has no upload URI, is
            // skipped. Its manifest file then stays in the map and triggers the remaining-files
            // exception.
            if (sourceFileMap.TryGetValue(nodeInfo.MigrationLogDocInfoExProperties.ExternalId, out item) && !string.IsNullOrEmpty(uploadUri))
            {
              // Example: completedLength 250 and totalLength 1000 give 25. A zero total gives 0
              // instead of dividing by zero.
              var percentComplete = totalLength > 0 ? (int)(completedLength * 100 / totalLength) : 0;
              progress(this, new ProgressChangedEventArgs(percentComplete, string.Format("Uploading {0}", item.Path)));
              var info = new DocPropertyInfo(nodeInfo.FileExProperties.DocumentProperties);
              // The server's stored import-hash is passed as AbortTestMd5 together with
              // CancelIfSameMd5. After a transfer, the same key is written back with the new MD5.
              var localFileMd5 = info.GetProperty(new NamedKey("accounting.belnoren.com", "import-hash"));
              var uploadData = new FileUploadData(item.FileInfo.FullName, uploadUri) { Silent = true, CancelIfSameMd5 = true, AbortTestMd5 = localFileMd5 };
              try
              {
                using (var processor = transferMgr.CreateUploadProcessor(uploadData))
                {
                  try
                  {
                    // Keeps stepping until ProcessStep returns false. Example: 250 bytes already
                    // done, 100 bytes sent of the current file, and 1000 in total report 35
                    // percent.
                    while (processor.ProcessStep())
                    {
                      if (processor.IsRunning)
                      {
                        var bytes = processor.TransferInfo.AmountTransfered;
                        percentComplete = totalLength > 0 ? (int)((completedLength + bytes) * 100 / totalLength) : 0;
                        progress(this, new ProgressChangedEventArgs(percentComplete, null));
                      }
                    }
                  }
                  catch (OperationCanceledException) { processor.Cancel(); throw; }

                  // Once the steps finish, the file counts as done and leaves the map even when
                  // its state is not Completed. That case is counted in failedFiles instead.
                  completedLength += item.Length;
                  sourceFileMap.Remove(nodeInfo.MigrationLogDocInfoExProperties.ExternalId);

                  if (processor.TransferInfo.State != TransferStatusStates.Completed)
                  {
                    ++failedFiles;
                    Logger.WarnFormat("Failed file import {0} {{ {1} }}, description: {2}", Uri, processor.TransferInfo.NodeInfo, processor.TransferInfo.StatusDescription);
                  }

                  // The MD5 is stored only when the transfer produced both a node and a document
                  // MD5. A failure while saving it is only logged.
                  var fileNode = processor.TransferInfo.NodeInfo as NodeResponse.Types.Message;
                  if (fileNode != null && !string.IsNullOrEmpty(processor.TransferInfo.DocumentMd5))
                  {
                    try
                    {
                      // When the node has a DavUri that differs from its Uri, the property is
                      // written through the DavUri.
                      if (!string.IsNullOrEmpty(fileNode.DavUri) && fileNode.DavUri != fileNode.Uri)
                        fileNode = fileNode.ToBuilder().SetUri(fileNode.DavUri).Build();

                      var hash = processor.TransferInfo.DocumentMd5;
                      var file = new FileNode(this.Connection, fileNode);
                      file.SetProperties(p => p.SetProperty(new NamedKey("accounting.belnoren.com", "import-hash"), hash));
                    }
                    catch (Exception x) { Logger.Warn(x); }
                  }
                }
              }
              catch (OperationCanceledException) { throw; }
              catch (Exception e)
              {
                // An exception before the map removal also leaves the file in the map, so it leads
                // to the remaining-files exception as well.
                ++failedFiles;
                Logger.WarnFormat("Failed file import {0} {{ {1} }}, description: {2}", Uri, item.FileInfo.FullName, e.Message);
              }
            }
          }
          // Leftover files are checked before failedFiles, so leftovers produce the other message.
          if (sourceFileMap.Count > 0)
          {
            Logger.WarnFormat("Unable to complete batch import for [{0}/{1}] ({2}), {3} files remain.", this.AccountId, this.Id, contents.ClientName, sourceFileMap.Count);
            throw new FileTransferException("Unable to transfer one or more files to the server.");
          }

          Logger.InfoFormat("Completed batch import for [{0}/{1}] ({2})", this.AccountId, this.Id, contents.ClientName);
          if (failedFiles > 0)
            throw new FileTransferException("One or more of the files failed to transfer successfully.");
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception e)
        {
          // The error is reported to the job log before it is rethrown. The outer handler then
          // logs it a second time.
          Logger.Error(e);
          ReportLogStatus(jobUri, Error.BuildFrom(e));
          throw;
        }
        // On success, a default Error is reported to the job log. UploadComplete then records the
        // content hash on the client.
        ReportLogStatus(jobUri, Error.DefaultInstance);
        contents.UploadComplete();
      }
      catch (OperationCanceledException) { throw; }
      catch (Exception x)
      {
        // This handler also covers failures in manifest building, the PUT, polling and
        // CreateUploadFailedException.
        var error = string.Format("Exception in batch import for [{0}/{1}] ({2}), Reason = {3}", this.AccountId, this.Id, contents.ClientName, x.Message);
        Logger.Error(error, x);
        throw;
      }
    }

    /// <summary>
    /// Any failure to post the end-of-log request is logged at Info level and swallowed, so it
    /// never replaces the exception already being thrown.
    /// </summary>
    private void ReportLogStatus(AbsolutePath jobUri, Error result)
    {
      try
      {
        Connection.FetchItemBypassCache(jobUri, new NodeOptions(), HttpMethods.POST,
          new ImportEndLogRequest.Builder { Result = result }.Build());
      }
      catch (Exception x) { Logger.Info("Unable to report status for log " + jobUri.Last, x); }
    }
  }
}
