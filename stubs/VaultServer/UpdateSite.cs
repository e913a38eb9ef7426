// The stand-in vault server written for this project: the update site that 017's Update reads over
// https (the client refuses any other scheme). GetUpdateUrl hands out UpdateLocation; under
// /updates/ this answers the client list, the update manifest (GetUpdateInfo as XML) and the chunks
// Update.<n>.bin of UpdatePackage. Mono's HttpListener takes an https port's certificate from
// ~/.config/.mono/httplistener/<port>.cer and .pvk: a self-signed one for 127.0.0.1 is made there.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Xml.Serialization;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.Web.Interfaces;

namespace StandIn.Vault
{
    public sealed class UpdateSite : IRouteModule
    {
        public void Register(VaultServer server)
        {
            server.Map("/updates/clients.xml", (context, s) => VaultServer.WriteText(context, 200, "text/xml",
                "<clients><client id=\"client_windows\" uri=\"client/\" /></clients>"));
            server.Map("/updates/client/UpdateManifest.xml", ServeManifest);
            server.Map("/updates/client/Update.", ServeChunk);
        }

        private static IVaultApplicationServer Backend
        {
            get { return PelvaVio.ServiceManager.Instance.Get<IVaultApplicationServer>(); }
        }

        private static void ServeManifest(HttpListenerContext context, VaultServer server)
        {
            using (var xml = new MemoryStream())
            {
                new XmlSerializer(typeof(UpdateInfoReply)).Serialize(xml, Backend.GetUpdateInfo());
                VaultServer.WriteBytes(context, 200, "text/xml", xml.ToArray());
            }
        }

        private static void ServeChunk(HttpListenerContext context, VaultServer server)
        {
            string name = context.Request.Url.AbsolutePath.Substring("/updates/client/Update.".Length);
            int chunk;
            if (!name.EndsWith(".bin") || !int.TryParse(name.Substring(0, name.Length - 4), out chunk))
            {
                VaultServer.WriteText(context, 404, "text/plain", "No such chunk.");
                return;
            }
            VaultServer.WriteBytes(context, 200, "application/octet-stream", Backend.GetUpdate(new UpdateRequest { Chunk = chunk }).Data);
        }

        /// <summary>
        /// Writes a self-signed certificate for 127.0.0.1 where Mono's HttpListener looks for the
        /// port's, unless one is there (so a client that trusts it keeps trusting it); returns the .cer path.
        /// </summary>
        public static string Certify(int port)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            Directory.CreateDirectory(folder);
            string cer = Path.Combine(folder, port + ".cer");
            if (File.Exists(cer) && File.Exists(Path.Combine(folder, port + ".pvk")))
                return cer;
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                var builder = new Mono.Security.X509.X509CertificateBuilder(3)
                {
                    SerialNumber = Guid.NewGuid().ToByteArray(),
                    IssuerName = "CN=127.0.0.1",
                    SubjectName = "CN=127.0.0.1",
                    NotBefore = DateTime.UtcNow.AddDays(-1),
                    NotAfter = DateTime.UtcNow.AddYears(1),
                    SubjectPublicKey = rsa,
                    Hash = "SHA256"
                };
                File.WriteAllBytes(cer, builder.Sign(rsa));
                new Mono.Security.Authenticode.PrivateKey { RSA = rsa }.Save(Path.Combine(folder, port + ".pvk"));
            }
            return cer;
        }
    }
}
