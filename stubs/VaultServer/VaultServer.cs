// The stand-in vault server written for this project: the HTTP listener on 127.0.0.1,
// its route table, the sign-in sessions, and in-process start and stop for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PelvaVio.Shared.Web.Interfaces;

namespace StandIn.Vault
{
    /// <summary>Answers one request whose path starts with the prefix it was mapped under.</summary>
    public delegate void RouteHandler(HttpListenerContext context, VaultServer server);

    /// <summary>
    /// Any public class of this assembly implementing this is made at each start and asked to map
    /// its routes (the REST node API in Rest/ does this).
    /// </summary>
    public interface IRouteModule
    {
        void Register(VaultServer server);
    }

    public sealed class VaultServer : IDisposable
    {
        private static readonly object StartLock = new object();
        private static int _running;
        private static bool _profileLoaded;

        [ThreadStatic] private static VaultServer _current;
        [ThreadStatic] private static StoreUser _currentUser;

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<KeyValuePair<string, RouteHandler>> _routes = new List<KeyValuePair<string, RouteHandler>>();
        private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();   // token -> user id
        private readonly Thread _thread;
        private bool _disposed;

        public ServerSettings Settings { get; private set; }
        public VaultStore Store { get; private set; }
        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public string WebServicesUrl { get { return BaseUrl + "WebService.asmx"; } }
        /// <summary>The update site's certificate (with HttpsPort set), for the client to trust.</summary>
        public string CertificateFile { get; private set; }
        public string XferUrlFormat { get { return BaseUrl + "xfer/{0}?chunk={1}&id={2}"; } }
        /// <summary>The support requests received (SupportRequests.cs), oldest first.</summary>
        public List<ReceivedSupportRequest> SupportRequests { get; } = new List<ReceivedSupportRequest>();

        /// <summary>The server whose request this thread is answering.</summary>
        public static VaultServer Current { get { return _current; } }
        /// <summary>The user the current request signed in as (set by a successful Authenticate).</summary>
        public static StoreUser CurrentUser { get { return _currentUser; } internal set { _currentUser = value; } }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static VaultServer Start(int port, string dataDir = null)
        {
            return Start(new ServerSettings { Port = port, DataDir = dataDir ?? "" });
        }

        public static VaultServer Start(ServerSettings settings)
        {
            lock (StartLock)
            {
                EnsureBackendRegistered();
                var server = new VaultServer(settings);
                _running++;
                return server;
            }
        }

        /// <summary>
        /// 075's facade takes its back end from the process's service manager. When nothing has
        /// registered one (a test may, with StandIn.Vault.BackendFactory in its own profile), this
        /// assembly's profile Load.Profile.Server.Production registers it with the configuration.
        /// </summary>
        private static void EnsureBackendRegistered()
        {
            try
            {
                PelvaVio.ServiceManager.Instance.Get<IVaultApplicationServer>();
            }
            catch (BelnoRen.ServiceDoesNotExistException)
            {
                PelvaVio.ServiceManager.LoadProfile(PelvaVio.ServiceLocation.Server, PelvaVio.ServiceConfiguration.Production);
                _profileLoaded = true;
            }
        }

        private VaultServer(ServerSettings settings)
        {
            Settings = settings;
            Port = settings.Port == 0 ? FreePort() : settings.Port;
            Store = new VaultStore(settings);

            Map("/WebService.asmx", SoapHost.Answer);
            Map("/Ping.aspx", (context, server) => WriteText(context, 200, "text/plain", "SUCCESS"));
            Map("/xfer/", Xfer.Answer);
            Map("/document/", ServeDocumentLink);
            foreach (Type type in typeof(VaultServer).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IRouteModule).IsAssignableFrom(t)))
                ((IRouteModule)Activator.CreateInstance(type)).Register(this);

            _listener.Prefixes.Add(BaseUrl);
            if (settings.HttpsPort > 0)
            {
                CertificateFile = UpdateSite.Certify(settings.HttpsPort);
                _listener.Prefixes.Add("https://127.0.0.1:" + settings.HttpsPort + "/");
            }
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "VaultServer:" + Port };
            _thread.Start();
        }

        /// <summary>Adds a route; the longest matching path prefix (ignoring case) answers a request.</summary>
        public void Map(string pathPrefix, RouteHandler handler)
        {
            lock (_routes)
                _routes.Add(new KeyValuePair<string, RouteHandler>(pathPrefix, handler));
        }

        private RouteHandler Find(string path)
        {
            lock (_routes)
                return _routes.Where(r => path.StartsWith(r.Key, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(r => r.Key.Length).Select(r => r.Value).FirstOrDefault();
        }

        /// <summary>GET document/{id}: the link GetDocumentLink hands out gives the document's current bytes.</summary>
        private static void ServeDocumentLink(HttpListenerContext context, VaultServer server)
        {
            string id = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring("/document/".Length));
            StoreDocument doc = server.Store.GetDocument(id);
            if (doc == null || doc.Current == null)
            {
                WriteText(context, 404, "text/plain", "No such document.");
                return;
            }
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + doc.Name + "\"");
            WriteBytes(context, 200, doc.MimeType ?? "application/octet-stream", server.Store.ReadBytes(id));
        }

        #region Sign-in
        /// <summary>
        /// The user a request signs in as: the one a token this server issued belongs to, else the
        /// account of the settings file, or a signed-up user, when user name and password match it;
        /// null otherwise. An account suspended or closed in the settings is refused.
        /// </summary>
        public StoreUser Authenticate(string token, string userName, string password)
        {
            StoreUser user = null;
            string userId;
            lock (_sessions)
                if (!string.IsNullOrEmpty(token) && _sessions.TryGetValue(token, out userId))
                    user = Store.GetUser(userId);
            if (user != null && !string.IsNullOrEmpty(userName) && !StringComparer.OrdinalIgnoreCase.Equals(userName, user.Email))
                user = null;
            if (user == null && !string.IsNullOrEmpty(userName) && StringComparer.OrdinalIgnoreCase.Equals(userName, Settings.UserName)
                && password != null && password == Settings.Password)
                user = Store.FindUserByEmail(Settings.UserName);
            if (user == null && !string.IsNullOrEmpty(password) && (user = Store.FindUserByEmail(userName)) != null && user.Password != password)
                user = null;
            if (user != null)
            {
                if (StringComparer.OrdinalIgnoreCase.Equals(Settings.AccountState, "Suspended"))
                    throw new BelnoRen.AccountSuspendedException();
                if (StringComparer.OrdinalIgnoreCase.Equals(Settings.AccountState, "Closed"))
                    throw new BelnoRen.AccountClosedException();
            }
            return user;
        }

        public bool IsSession(string token)
        {
            lock (_sessions)
                return !string.IsNullOrEmpty(token) && _sessions.ContainsKey(token);
        }

        public string IssueToken(StoreUser user)
        {
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            lock (_sessions)
                _sessions[token] = user.Id;
            return token;
        }

        public void EndSession(string token)
        {
            lock (_sessions)
                _sessions.Remove(token);
        }
        #endregion

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            _current = this;
            _currentUser = null;
            try
            {
                RouteHandler handler = Find(context.Request.Url.AbsolutePath);
                if (handler == null)
                    WriteText(context, 404, "text/plain", "No route for " + context.Request.Url.AbsolutePath);
                else
                    handler(context, this);
            }
            catch (Exception ex)
            {
                try { WriteText(context, 500, "text/plain", ex.ToString()); }
                catch (Exception) { }
            }
            finally
            {
                _current = null;
                _currentUser = null;
                try { context.Response.Close(); }
                catch (Exception) { }
            }
        }

        public static void WriteText(HttpListenerContext context, int status, string contentType, string text)
        {
            WriteBytes(context, status, contentType, Encoding.UTF8.GetBytes(text));
        }

        public static void WriteBytes(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        public static byte[] ReadBody(HttpListenerRequest request)
        {
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        public void Dispose()
        {
            lock (StartLock)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _listener.Close();
                if (--_running == 0 && _profileLoaded)
                {
                    _profileLoaded = false;
                    PelvaVio.ServiceManager.Unload();
                }
            }
        }
    }
}
