using System;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Services;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// One numbered chunk of a document (or of an update, whose id is its version) together with
    /// the requests that send it to, or fetch it from, the service.
    /// </summary>
    public class DocChunk : DocChunkBase
    {
        public DocChunk(string id, int chunk)
            : base(id, chunk)
        {
        }

        public DocChunk(string id, FileChunk chunk)
            : base(id, chunk)
        {
        }

        /// <summary>
        /// The chunk's bytes as read from its temp file now. The checksum is left to the sender,
        /// which computes it at send time.
        /// </summary>
        public DocUploadChunkRequest UploadRequest
        {
            get { return new DocUploadChunkRequest(FileChunk.Chunk, FileChunk.File.Data, Id, null); }
        }

        public DocDownloadChunkRequest DownloadRequest
        {
            get
            {
                DocDownloadChunkRequest request = new DocDownloadChunkRequest();
                request.Id = Id;
                request.Chunk = FileChunk.Chunk;
                return request;
            }
        }
    }
}
