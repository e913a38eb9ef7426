// Stand-in for the CSharpTest.Net.RpcLibrary library, written for this project: the client side of
// the local transport. It connects on the first call, binds to the server's interface id, and then
// sends one request at a time, waiting for its reply.
using System;
using System.IO;
using System.Net.Sockets;

namespace CSharpTest.Net.RpcLibrary
{
    public sealed class LocalRpcConnection : IDisposable
    {
        private readonly Guid _iid;
        private readonly string _path;
        private bool _authenticate;
        private Socket _socket;
        private NetworkStream _stream;
        private bool _disposed;

        public LocalRpcConnection(Guid iid, string protocol, string server, string endpoint)
        {
            _iid = iid;
            _path = LocalEndpoint.GetPath(protocol, server, endpoint);
        }

        /// <summary>
        /// Asks the server to know the caller as the user this process runs as (the kernel tells
        /// the server who that is). Takes effect when the connection is made.
        /// </summary>
        public void AuthenticateAsSelf()
        {
            _authenticate = true;
        }

        /// <summary>
        /// Sends the request and returns the reply. Transport faults (no server, connection lost,
        /// failed call) throw SocketException or IOException; the connection is then closed and
        /// the next call connects again.
        /// </summary>
        public byte[] Execute(byte[] request)
        {
            lock (this)
            {
                if (_disposed)
                    throw new ObjectDisposedException(GetType().Name);
                try
                {
                    if (_socket == null)
                        Connect();
                    Frames.Write(_stream, Frames.Ok, request);
                    return Frames.Payload(Frames.Read(_stream));
                }
                catch (Exception e) when (e is IOException || e is SocketException)
                {
                    Close();
                    throw;
                }
            }
        }

        private void Connect()
        {
            Socket socket = LocalEndpoint.CreateSocket();
            try
            {
                socket.Connect(new UnixSocketEndPoint(_path));
                NetworkStream stream = new NetworkStream(socket, false);
                byte[] bind = new byte[16];
                _iid.ToByteArray().CopyTo(bind, 0);
                Array.Resize(ref bind, 17);
                bind[16] = (byte)(_authenticate ? 1 : 0);
                _socket = socket;
                _stream = stream;
                Frames.Write(stream, Frames.Ok, bind);
                Frames.Payload(Frames.Read(stream));
            }
            catch
            {
                Close();
                socket.Close();
                throw;
            }
        }

        private void Close()
        {
            if (_stream != null)
                _stream.Dispose();
            if (_socket != null)
                _socket.Close();
            _stream = null;
            _socket = null;
        }

        public void Dispose()
        {
            lock (this)
            {
                _disposed = true;
                Close();
            }
        }
    }
}
