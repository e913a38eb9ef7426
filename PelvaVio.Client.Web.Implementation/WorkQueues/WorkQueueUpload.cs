/*
 * Adapts document upload chunk requests to the shared transfer queue. The request's Data and
 * MD5CheckSum become the POST body and the Content-Md5 header, and a successful reply carries no
 * data. It accepts only DocUploadChunk invocations on a one-thread Upload queue.
 */
using System;
using BelnoRen.Client;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.Web.Implementation.WorkQueues
{
    internal class WorkQueueUpload : WorkQueueXferBase<DocUploadChunkRequest, DocUploadChunkReply>
    {
        public const String UPLOAD_METHOD_NAME = "DocUploadChunk";

        internal WorkQueueUpload(ConnectionManager owner)
            : base(owner, WorkQueue.Type.Upload, 1) { }

        protected override string MethodNameExpected
        {
            get { return WorkQueueUpload.UPLOAD_METHOD_NAME; }
        }

        protected override int GetChunkIndexOfRequest(DocUploadChunkRequest request)
        {
            return request.Chunk;
        }

        protected override string GetChunkUidOfRequest(DocUploadChunkRequest request)
        {
            return request.Id;
        }

        protected override byte[] GetRequestBytes(DocUploadChunkRequest request, out string md5)
        {
            md5 = request.MD5CheckSum;
            // When Data is empty or MD5CheckSum is empty, ExecuteRequest sends no Content-Md5
            // header.
            return request.Data;
        }

        protected override DocUploadChunkReply MakeResponse(DocUploadChunkRequest request, bool success, string errorText, string responseMd5, byte[] responseBytes)
        {
            if (success)
            {
                // Success requires a zero-length binary response; any other content type yields
                // null bytes and fails this check.
                InvalidDataException.Assert(responseBytes != null && responseBytes.Length == 0);
            }
            return new DocUploadChunkReply
            {
                Success = success,
                Error = errorText
            };
        }
    }
}
