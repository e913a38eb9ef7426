// Stand-in for the Google.ProtocolBuffers.Rpc library, written for this project: the options and
// the error of an RPC client, and what a server knows of its caller.
using System;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace Google.ProtocolBuffers.Rpc
{
    /// <summary>How a client identifies itself to the server.</summary>
    public enum RpcAuthenticationType
    {
        /// <summary>As the user the client process runs as.</summary>
        Self = 1,
    }

    /// <summary>
    /// How a client rebuilds an exception the server's method threw. Unset (0), it is not rebuilt:
    /// the caller gets an ApplicationException with the server's type name and message.
    /// </summary>
    public enum RpcErrorTypeBehavior
    {
        /// <summary>The exception is rebuilt when its type is in an assembly this process has already loaded.</summary>
        OnlyUseLoadedAssemblies = 1,
    }

    /// <summary>
    /// The call did not get through: no server on the endpoint, the connection was lost, or the
    /// server could not answer. (An exception thrown by the called method itself is not one.)
    /// </summary>
    [Serializable]
    public class RpcException : Exception
    {
        public RpcException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected RpcException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>The caller of a server's method.</summary>
    public interface IClientContext
    {
        bool IsAuthenticated { get; }
        bool IsClientLocal { get; }

        /// <summary>The caller's user (a new identity on each read, for the reader to dispose), or null.</summary>
        IIdentity ClientUser { get; }
    }
}
