/*
 * Adapts document download chunk requests to the shared transfer queue. The chunk index and Id
 * build the transfer URI, the request body is empty, and a successful reply must carry the
 * downloaded bytes with their MD5 checksum. It runs as a one-thread Download queue and accepts
 * only invocations named DocDownloadChunk.
 */
using System;
using BelnoRen.Client;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.Web.Implementation.WorkQueues
{
    internal class WorkQueueDownload : WorkQueueXferBase<DocDownloadChunkRequest, DocDownloadChunkReply>
    {
        public const String DOWNLOAD_METHOD_NAME = "DocDownloadChunk";
        private static readonly byte[] EmptyBytes = new byte[0];

        internal WorkQueueDownload(ConnectionManager owner)
            : base(owner, WorkQueue.Type.Download, 1) { }

        protected override string MethodNameExpected
        {
            get { return WorkQueueDownload.DOWNLOAD_METHOD_NAME; }
        }

        protected override int GetChunkIndexOfRequest(DocDownloadChunkRequest request)
        {
            return request.Chunk;
        }

        protected override string GetChunkUidOfRequest(DocDownloadChunkRequest request)
        {
            return request.Id;
        }

        protected override byte[] GetRequestBytes(DocDownloadChunkRequest request, out string md5)
        {
            // No body and no checksum are sent; with an empty body, ExecuteRequest skips the
            // Content-Md5 header anyway.
            md5 = null;
            return EmptyBytes;
        }

        protected override DocDownloadChunkReply MakeResponse(DocDownloadChunkRequest request, bool success, string errorText, string responseMd5, byte[] responseBytes)
        {
            if (success)
            {
                // A success without data or checksum throws, because ExecuteRequest returns null
                // bytes for any non-binary response.
                InvalidDataException.Assert(responseBytes != null && responseBytes.Length > 0 && !string.IsNullOrEmpty(responseMd5));
            }
            return new DocDownloadChunkReply
            {
                Success = success,
                Error = errorText,
                Data = responseBytes,
                MD5CheckSum = responseMd5
            };
        }
    }
}
