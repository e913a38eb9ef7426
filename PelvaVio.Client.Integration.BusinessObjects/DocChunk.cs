using System;

using PelvaVio.Core.Services;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Integration.BusinessObjects
{
  /// <summary>
  /// One numbered chunk of a document being uploaded, sent by DocUpload.Upload.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DocChunk : DocChunkBase
  {
    public DocChunk(string id, FileChunk chunk)
      : base(id, chunk)
    {
    }
  }
}
