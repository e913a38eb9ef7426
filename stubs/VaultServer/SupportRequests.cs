// The stand-in vault server written for this project: receives the support requests
// 021's SupportRequest posts to SupportRequests/default.aspx beside the web service. First a
// request with headers only (computer id, e-mail, MD5 and size of the zip) gets a token and
// <ready/>; then the same headers with the token and the zip as body get <success/>. A refusal
// carries its reason in the PelvaVioException header.
using System;
using System.Collections.Generic;
using System.Net;
using PelvaVio.Core.Constants;

namespace StandIn.Vault
{
    /// <summary>A support request the server received.</summary>
    public sealed class ReceivedSupportRequest
    {
        public string Email, ComputerId;
        public byte[] Zip;
    }

    public sealed class SupportRequests : IRouteModule
    {
        private readonly Dictionary<string, string> _pending = new Dictionary<string, string>();   // token -> md5 + size

        public void Register(VaultServer server)
        {
            server.Map("/SupportRequests/", Answer);
        }

        private void Answer(HttpListenerContext context, VaultServer server)
        {
            var headers = context.Request.Headers;
            string email = headers[HttpHeaders.PelvaVioUser.ToString()];
            string computerId = headers[HttpHeaders.PelvaVioCompId.ToString()];
            string md5 = headers[HttpHeaders.PelvaVioMD5.ToString()];
            string size = headers[HttpHeaders.PelvaVioZipSize.ToString()];
            string token = headers[HttpHeaders.PelvaVioUploadId.ToString()];
            long length;
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(md5) || !long.TryParse(size, out length) || length <= 0)
            {
                Refuse(context, "The request lacks the sender, checksum or size of the archive.");
                return;
            }
            if (string.IsNullOrEmpty(token))
            {
                token = Guid.NewGuid().ToString("N");
                lock (_pending)
                    _pending[token] = md5 + ":" + length;
                context.Response.AddHeader(HttpHeaders.PelvaVioUploadId.ToString(), token);
                VaultServer.WriteText(context, 200, "text/xml", "<ready/>");
                return;
            }
            string expected;
            lock (_pending)
            {
                if (!_pending.TryGetValue(token, out expected) || expected != md5 + ":" + length)
                {
                    Refuse(context, "Unknown support request token.");
                    return;
                }
                _pending.Remove(token);
            }
            byte[] zip = VaultServer.ReadBody(context.Request);
            if (zip.LongLength != length || VaultStore.ComputeMD5(zip) != md5)
            {
                Refuse(context, "The archive does not match its size or checksum.");
                return;
            }
            lock (server.SupportRequests)
                server.SupportRequests.Add(new ReceivedSupportRequest { Email = email, ComputerId = computerId, Zip = zip });
            VaultServer.WriteText(context, 200, "text/xml", "<success/>");
        }

        private static void Refuse(HttpListenerContext context, string reason)
        {
            context.Response.AddHeader(HttpHeaders.PelvaVioException.ToString(), reason);
            VaultServer.WriteText(context, 200, "text/plain", reason);
        }
    }
}
