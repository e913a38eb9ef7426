// Stand-in for the Google.ProtocolBuffers.Rpc library, written for this project: the server end of
// a generated service. It reads each call's method name and request from the endpoints it listens
// on, runs it through the service's server stub and answers with the reply message or with the
// exception the method threw.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using CSharpTest.Net.RpcLibrary;
using Google.ProtocolBuffers.Rpc.Messages;

namespace Google.ProtocolBuffers.Rpc.Win32Rpc
{
    public class Win32RpcServer : IDisposable
    {
        private readonly IRpcServerStub _next;
        private readonly LocalRpcListener _listener;

        /// <summary>Serves interface iid through next, which this server disposes with itself.</summary>
        public Win32RpcServer(Guid iid, IRpcServerStub next)
        {
            _next = next;
            _listener = new LocalRpcListener(iid);
        }

        /// <summary>Accepts callers that authenticate (Negotiate on Windows; here the caller's user id).</summary>
        public void AddAuthNegotiate()
        {
            _listener.EnableAuthentication();
        }

        /// <summary>Accepts callers that authenticate (NTLM on Windows; here the caller's user id).</summary>
        public void AddAuthWinNT()
        {
            _listener.EnableAuthentication();
        }

        public void AddProtocol(string protocol, string endpoint)
        {
            _listener.AddProtocol(protocol, endpoint);
        }

        public void StartListening()
        {
            _listener.StartListening(Execute);
        }

        /// <summary>
        /// Runs one call; an override may check the caller first. The request message is what
        /// input holds.
        /// </summary>
        public virtual IMessageLite OnExecute(IClientContext client, RpcRequestHeader requestHeader, CodedInputStream input, RpcResponseHeader.Builder responseHeader)
        {
            return _next.CallMethod(requestHeader.MethodName, input, ExtensionRegistry.Empty);
        }

        private byte[] Execute(LocalRpcCaller caller, byte[] call)
        {
            CodedInputStream input = CodedInputStream.CreateInstance(call);
            RpcRequestHeader requestHeader = RpcRequestHeader.ParseDelimitedFrom(input);
            RpcResponseHeader.Builder responseHeader = RpcResponseHeader.CreateBuilder();
            IMessageLite reply = null;
            try
            {
                reply = OnExecute(new ClientContext(caller), requestHeader, input, responseHeader);
                responseHeader.SetSuccess(true);
            }
            catch (Exception e)
            {
                responseHeader.SetSuccess(false).SetErrorType(e.GetType().FullName).SetErrorMessage(e.Message);
                try
                {
                    MemoryStream data = new MemoryStream();
                    new BinaryFormatter().Serialize(data, e);
                    responseHeader.SetErrorData(ByteString.CopyFrom(data.ToArray()));
                }
                catch (SerializationException)
                {
                    // sent by name and message only
                }
            }

            MemoryStream output = new MemoryStream();
            responseHeader.Build().WriteDelimitedTo(output);
            if (reply != null)
                reply.WriteTo(output);
            return output.ToArray();
        }

        private sealed class ClientContext : IClientContext
        {
            private readonly LocalRpcCaller _caller;

            public ClientContext(LocalRpcCaller caller)
            {
                _caller = caller;
            }

            public bool IsAuthenticated
            {
                get { return _caller.IsAuthenticated; }
            }

            public bool IsClientLocal
            {
                get { return _caller.IsLocal; }
            }

            public IIdentity ClientUser
            {
                get { return _caller.User; }
            }
        }

        public void Dispose()
        {
            _listener.Dispose();
            _next.Dispose();
        }
    }
}
