/*
 * Hosts the IBelnoRenServices RPC server over local RPC for the current user and session. The
 * constructor claims a named mutex built from the endpoint name, so only one host per endpoint
 * listens at a time. It then builds the server around a ServerStub that dispatches to
 * ServiceEntryPoint, registers Negotiate and NTLM authentication, starts listening and sets two
 * named manual-reset events. Dispose stops the server before releasing the mutex. The nested
 * server subclass checks every call and rejects unauthenticated or non-local clients, and any
 * caller whose identity string differs from the host process's.
 */
using System;
using System.Security.Principal;
using System.Threading;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Rpc;
using Google.ProtocolBuffers.Rpc.Messages;
using Google.ProtocolBuffers.Rpc.Win32Rpc;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Communications;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.Web.Interfaces;
using BelnoRen;

namespace PelvaVio.Client.Web.Implementation.RpcService
{
    public class RpcServiceHost : IDisposable
    {
        private readonly Guid _iid;
        private readonly string _serviceName;
        private readonly string _endpoint;
        private readonly Win32RpcServer _server;
        private readonly Mutex _runLock;
        private readonly EventWaitHandle _running;
        private readonly EventWaitHandle _startupSignal;

        public RpcServiceHost(FactoryMethod<AuthenticationToken> tokenFactory)
           :this(Resources.ServiceName, tokenFactory)
        {           
        }

        public RpcServiceHost(string serviceName, FactoryMethod<AuthenticationToken> tokenFactory)
        {
            // The interface id is derived from the IBelnoRenServices type, so client and server
            // agree on it without configuration.
            _iid = System.Runtime.InteropServices.Marshal.GenerateGuidForType(typeof(IBelnoRenServices));

            _serviceName = serviceName;
            // The endpoint name combines the service name, the current user's identity and the
            // process session id. It also prefixes the mutex and event names, so hosts for
            // different users or sessions use different names.
            _endpoint = Resources.ServiceEndpointName(_serviceName, new ServiceUserIdentity(), System.Diagnostics.Process.GetCurrentProcess().SessionId);

            try
            {
                bool createdNew;
                // With initiallyOwned true, the mutex is owned at once only when createdNew comes
                // back true. If it already existed, the flag is ignored and ownership has to be
                // waited for.
                _runLock = new Mutex(true, _endpoint + ".LOCK", out createdNew);

                // If the previous holder exited without releasing, WaitOne throws
                // AbandonedMutexException, which still grants ownership. The catch below lets
                // construction continue in that case.
                if (!createdNew)
                {
                    // Waits up to 10000 ms for the current holder to release. A timeout means
                    // another host still owns this endpoint.
                    if (!_runLock.WaitOne(10000, false))
                    {
                        throw new ServiceAlreadyExistsException(_endpoint);
                    }
                }
            }
            catch (AbandonedMutexException)
            {
                // no-op - the original owner died
            }

            // Manual-reset events stay signalled once set, so a process that opens these names
            // after startup still sees them set.
            _running = new EventWaitHandle(false, EventResetMode.ManualReset, _endpoint + ".Running");
            _startupSignal = new EventWaitHandle(false, EventResetMode.ManualReset, _endpoint + ".Started");

            _server = new Win32RpcServer(_iid, 
                                         new BelnoRenServices.ServerStub(new ServiceEntryPoint(tokenFactory)));
            _server.AddAuthNegotiate();
            _server.AddAuthWinNT();

            // "ncalrpc" selects local RPC, so only processes on this machine can reach the
            // endpoint.
            _server.AddProtocol("ncalrpc", _endpoint);
            _server.StartListening();

            // Both events are set only after StartListening returns, so they announce a server
            // that already accepts calls.
            _running.Set();
            _startupSignal.Set();
        }

        public void Dispose()
        {
            // Stopping the server first means no call is handled after the mutex has been given up
            // to another host.
            _server.Dispose();

            try
            {
                // ReleaseMutex throws when the calling thread does not own the mutex, for example
                // when Dispose runs on a different thread than the constructor. That exception is
                // swallowed, and the using block still closes the handle.
                using (_runLock)
                {
                    _runLock.ReleaseMutex();
                }
            }
            catch
            {
                //Ignore Exceptions!!!!
            }
        }

        private class Win32RpcServer : global::Google.ProtocolBuffers.Rpc.Win32Rpc.Win32RpcServer
        {
            private string _hostSid;

            public Win32RpcServer(Guid iid, IRpcServerStub next)
                : base(iid, next)
            {
                using (var me = WindowsIdentity.GetCurrent())
                {
                    // Captures the host's identity string once. If GetCurrent returned null,
                    // _hostSid stays null, every comparison in OnExecute fails, and all calls are
                    // denied.
                    _hostSid = me == null ? null : new ServiceUserIdentity(me).ToString();
                }
            }

            public override IMessageLite OnExecute(IClientContext client, RpcRequestHeader requestHeader, CodedInputStream input, RpcResponseHeader.Builder responseHeader)
            {
                if (!client.IsAuthenticated || !client.IsClientLocal)
                {
                    throw new AccessDenied();
                }

                using (var clientUser = (WindowsIdentity)client.ClientUser)
                {
                    // Only a caller running as the same user as the host passes. The client
                    // identity is disposed after the comparison.
                    if (_hostSid != new ServiceUserIdentity(clientUser).ToString())
                    {
                        throw new AccessDenied();
                    }
                }

                return base.OnExecute(client, requestHeader, input, responseHeader);
            }
        }
    }
}
