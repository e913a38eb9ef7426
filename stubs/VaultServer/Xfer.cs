// The stand-in vault server written for this project: the binary chunk transfer that
// 062's WorkQueueXferBase posts to WebXferServiceUrl ("xfer/{0}?chunk={1}&id={2}": {0} upload or
// download). The caller signs in with the AUTH_TOKEN, or AUTH_USER and AUTH_PASSWORD, headers.
// Success is a 200 "application/binary" reply (a download's body is the chunk, with Content-MD5);
// an error is a 500 "application/error" reply holding <error id="n">text</error>: id 106 is an
// error the client reports as the call's own failure, any other id makes it retry the same call
// through the SOAP method.
using System;
using System.Net;
using System.Security;

namespace StandIn.Vault
{
    internal static class Xfer
    {
        private const int UserHandledError = 106;
        private const int NotSignedIn = 401;

        public static void Answer(HttpListenerContext context, VaultServer server)
        {
            HttpListenerRequest request = context.Request;
            string kind = request.Url.AbsolutePath.Substring("/xfer/".Length).Trim('/').ToLowerInvariant();
            int chunk;
            string id = request.QueryString["id"];
            if (request.HttpMethod != "POST" || !int.TryParse(request.QueryString["chunk"], out chunk) || string.IsNullOrEmpty(id) || (kind != "upload" && kind != "download"))
            {
                VaultServer.WriteText(context, 404, "text/plain", "Expected POST xfer/upload|download?chunk=n&id=...");
                return;
            }

            StoreUser user;
            try
            {
                user = server.Authenticate(request.Headers["AUTH_TOKEN"], request.Headers["AUTH_USER"], request.Headers["AUTH_PASSWORD"]);
            }
            catch (Exception ex)
            {
                Error(context, NotSignedIn, ex.Message);
                return;
            }
            if (user == null)
            {
                Error(context, NotSignedIn, "Not signed in.");
                return;
            }
            VaultServer.CurrentUser = user;

            byte[] body = VaultServer.ReadBody(request);
            try
            {
                if (kind == "upload")
                {
                    StoreUpload upload = server.Store.GetUpload(id);
                    if (upload == null || upload.OwnerId != user.Id)
                        throw new BelnoRen.Server.InvalidUploadIdException();
                    server.Store.PutChunk(id, chunk, body, request.Headers["Content-Md5"]);
                    VaultServer.WriteBytes(context, 200, "application/binary", new byte[0]);
                }
                else
                {
                    byte[] data = server.Store.ReadChunk(id, chunk);
                    if (data == null)
                        throw new ArgumentOutOfRangeException("chunk", chunk, "The document has no such chunk.");
                    context.Response.Headers[HttpResponseHeader.ContentMd5] = VaultStore.ComputeMD5(data);
                    VaultServer.WriteBytes(context, 200, "application/binary", data);
                }
            }
            catch (Exception ex)
            {
                Error(context, UserHandledError, ex.Message);
            }
        }

        private static void Error(HttpListenerContext context, int id, string text)
        {
            VaultServer.WriteText(context, 500, "application/error", string.Format("<error id=\"{0}\">{1}</error>", id, SecurityElement.Escape(text)));
        }
    }
}
