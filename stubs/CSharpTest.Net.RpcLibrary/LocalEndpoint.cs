// Stand-in for the CSharpTest.Net.RpcLibrary library, written for this project: where a local RPC
// endpoint lives. The "ncalrpc" (local machine only) endpoint named E is the Unix domain socket
// "ncalrpc.E" in the temporary folder.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CSharpTest.Net.RpcLibrary
{
    public static class LocalEndpoint
    {
        /// <summary>The only protocol served: local RPC on this machine.</summary>
        public const string LocalProtocol = "ncalrpc";

        /// <summary>
        /// The socket path of an endpoint. Only "ncalrpc" on this machine (server null, empty or
        /// "localhost") is served.
        /// </summary>
        public static string GetPath(string protocol, string server, string endpoint)
        {
            if (protocol != LocalProtocol)
                throw new NotSupportedException("RPC protocol " + protocol + " is not supported; only " + LocalProtocol + ".");
            if (!string.IsNullOrEmpty(server) && !string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only local RPC is supported, not server " + server + ".");
            if (string.IsNullOrEmpty(endpoint))
                throw new ArgumentNullException("endpoint");

            StringBuilder name = new StringBuilder(endpoint);
            foreach (char invalid in Path.GetInvalidFileNameChars())
                name.Replace(invalid, '_');
            return Path.Combine(Path.GetTempPath(), LocalProtocol + "." + name);
        }

        internal static Socket CreateSocket()
        {
            return new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
        }
    }

    /// <summary>
    /// A Unix domain socket address (sockaddr_un): the address family followed by the path.
    /// </summary>
    internal sealed class UnixSocketEndPoint : EndPoint
    {
        private readonly string _path;

        public UnixSocketEndPoint(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
        }

        public override AddressFamily AddressFamily
        {
            get { return AddressFamily.Unix; }
        }

        public override SocketAddress Serialize()
        {
            byte[] bytes = Encoding.UTF8.GetBytes(_path);
            SocketAddress address = new SocketAddress(AddressFamily.Unix, 2 + bytes.Length + 1);
            for (int i = 0; i < bytes.Length; i++)
                address[2 + i] = bytes[i];
            address[2 + bytes.Length] = 0;
            return address;
        }

        public override EndPoint Create(SocketAddress address)
        {
            // A connecting client is unnamed: its address holds the family only.
            int length = 0;
            while (2 + length < address.Size && address[2 + length] != 0)
                length++;
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = address[2 + i];
            return new UnixSocketEndPoint(Encoding.UTF8.GetString(bytes));
        }

        public override string ToString()
        {
            return _path;
        }
    }
}
