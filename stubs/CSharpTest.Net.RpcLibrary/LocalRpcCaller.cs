// Stand-in for the CSharpTest.Net.RpcLibrary library, written for this project: what the server
// knows about the client process on the other end of a local connection. The peer's process and
// user ids come from the kernel (SO_PEERCRED of the Unix domain socket), not from the client.
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace CSharpTest.Net.RpcLibrary
{
    public sealed class LocalRpcCaller
    {
        private readonly bool _authenticated;
        private readonly int _processId;
        private readonly int _userId;

        internal LocalRpcCaller(Socket socket, bool authenticationRequested, bool authenticationAllowed)
        {
            _processId = -1;
            _userId = -1;
            bool known = ReadPeerCredentials(socket, out _processId, out _userId);
            _authenticated = known && authenticationRequested && authenticationAllowed;
        }

        /// <summary>The caller is on this machine: always so for a local endpoint.</summary>
        public bool IsLocal
        {
            get { return true; }
        }

        /// <summary>
        /// The client asked to authenticate as its own user, the server accepts authenticated
        /// callers, and the caller's user is known.
        /// </summary>
        public bool IsAuthenticated
        {
            get { return _authenticated; }
        }

        public int ProcessId
        {
            get { return _processId; }
        }

        /// <summary>
        /// The caller's user, a new identity on each read (the reader disposes it); null when the
        /// caller is not authenticated. On Mono for Unix a WindowsIdentity's token is the user id.
        /// </summary>
        public IIdentity User
        {
            get { return _authenticated ? new WindowsIdentity(new IntPtr(_userId)) : null; }
        }

        private const int SOL_SOCKET = 1, SO_PEERCRED = 17;

        [DllImport("libc", SetLastError = true)]
        private static extern int getsockopt(IntPtr socket, int level, int optname, byte[] optval, ref int optlen);

        private static bool ReadPeerCredentials(Socket socket, out int processId, out int userId)
        {
            processId = userId = -1;
            // struct ucred { pid_t pid; uid_t uid; gid_t gid; }
            byte[] credentials = new byte[12];
            int length = credentials.Length;
            try
            {
                if (getsockopt(socket.Handle, SOL_SOCKET, SO_PEERCRED, credentials, ref length) != 0 || length < 8)
                    return false;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            processId = BitConverter.ToInt32(credentials, 0);
            userId = BitConverter.ToInt32(credentials, 4);
            return true;
        }
    }
}
