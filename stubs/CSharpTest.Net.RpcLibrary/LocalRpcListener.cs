// Stand-in for the CSharpTest.Net.RpcLibrary library, written for this project: the server side of
// the local transport. It listens on the endpoints added to it, accepts clients bound to its
// interface id, and answers each request frame with what the handler returns, one thread per
// connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CSharpTest.Net.RpcLibrary
{
    /// <summary>Answers one call: the request bytes in, the reply bytes out.</summary>
    public delegate byte[] LocalRpcHandler(LocalRpcCaller caller, byte[] request);

    public sealed class LocalRpcListener : IDisposable
    {
        private readonly Guid _iid;
        private readonly List<string> _paths = new List<string>();
        private readonly List<Socket> _listeners = new List<Socket>();
        private readonly List<Socket> _connections = new List<Socket>();
        private LocalRpcHandler _handler;
        private bool _authentication;
        private bool _disposed;

        public LocalRpcListener(Guid iid)
        {
            _iid = iid;
        }

        public Guid InterfaceId
        {
            get { return _iid; }
        }

        /// <summary>
        /// Lets clients authenticate; without it every caller is unauthenticated.
        /// </summary>
        public void EnableAuthentication()
        {
            _authentication = true;
        }

        public void AddProtocol(string protocol, string endpoint)
        {
            // Only "ncalrpc" gets through here, because LocalEndpoint.GetPath throws
            // NotSupportedException for any other protocol or server. The library's listener can
            // also serve named pipes and TCP.
            _paths.Add(LocalEndpoint.GetPath(protocol, null, endpoint));
        }

        /// <summary>
        /// Binds every endpoint and starts accepting clients. An endpoint file left by a server
        /// that is gone is replaced; one that a live server answers on is refused.
        /// </summary>
        public void StartListening(LocalRpcHandler handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            _handler = handler;
            foreach (string path in _paths)
            {
                if (File.Exists(path))
                {
                    if (IsServed(path))
                        throw new IOException("The RPC endpoint " + path + " is already served by another process.");
                    File.Delete(path);
                }
                Socket listener = LocalEndpoint.CreateSocket();
                // The endpoint is bound as a Unix domain socket file in the temporary folder. The
                // library registers the endpoint with the Windows RPC runtime instead, so the file
                // checks and deletions around this line have no counterpart there.
                listener.Bind(new UnixSocketEndPoint(path));
                listener.Listen(16);
                lock (_listeners)
                    _listeners.Add(listener);
                Thread thread = new Thread(Accept);
                thread.IsBackground = true;
                thread.Name = "RPC listener " + path;
                thread.Start(listener);
            }
        }

        private static bool IsServed(string path)
        {
            using (Socket probe = LocalEndpoint.CreateSocket())
            {
                try
                {
                    probe.Connect(new UnixSocketEndPoint(path));
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            }
        }

        private void Accept(object state)
        {
            Socket listener = (Socket)state;
            while (!_disposed)
            {
                Socket client;
                try
                {
                    client = listener.Accept();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                lock (_connections)
                {
                    if (_disposed)
                    {
                        client.Close();
                        return;
                    }
                    _connections.Add(client);
                }
                Thread thread = new Thread(Serve);
                thread.IsBackground = true;
                thread.Name = "RPC connection";
                thread.Start(client);
            }
        }

        private void Serve(object state)
        {
            Socket client = (Socket)state;
            try
            {
                using (NetworkStream stream = new NetworkStream(client, false))
                {
                    byte[] bind = Frames.Read(stream);
                    if (bind == null || (bind = Frames.Payload(bind)).Length != 17)
                        return;
                    byte[] iid = new byte[16];
                    Array.Copy(bind, 0, iid, 0, 16);
                    if (new Guid(iid) != _iid)
                    {
                        Frames.Write(stream, Frames.Failed, Encoding.UTF8.GetBytes("The RPC endpoint does not serve interface " + new Guid(iid) + "."));
                        return;
                    }
                    LocalRpcCaller caller = new LocalRpcCaller(client, bind[16] == 1, _authentication);
                    Frames.Write(stream, Frames.Ok, new byte[0]);

                    byte[] request;
                    while ((request = Frames.Read(stream)) != null)
                    {
                        byte[] reply;
                        try
                        {
                            reply = _handler(caller, Frames.Payload(request));
                        }
                        catch (Exception e)
                        {
                            Frames.Write(stream, Frames.Failed, Encoding.UTF8.GetBytes(e.Message));
                            continue;
                        }
                        Frames.Write(stream, Frames.Ok, reply);
                    }
                }
            }
            catch (IOException)
            {
                // the client went away
            }
            catch (ObjectDisposedException)
            {
                // the listener was disposed
            }
            finally
            {
                lock (_connections)
                    _connections.Remove(client);
                client.Close();
            }
        }

        /// <summary>
        /// Stops listening, drops the open connections and removes the endpoint files.
        /// </summary>
        public void Dispose()
        {
            lock (_connections)
            {
                if (_disposed)
                    return;
                _disposed = true;
                foreach (Socket connection in _connections)
                {
                    try { connection.Shutdown(SocketShutdown.Both); }
                    catch (SocketException) { }
                    connection.Close();
                }
            }
            lock (_listeners)
            {
                foreach (Socket listener in _listeners)
                    listener.Close();
            }
            foreach (string path in _paths)
            {
                try { File.Delete(path); }
                catch (IOException) { }
            }
        }
    }
}
