/*
 * Runs each request against the tax service in a newly started worker process chosen by product
 * type. Call makes three random names for a ready event, an RPC channel and a mutex, creates and
 * holds the mutex, and starts the worker with "Listen" plus those names. It then waits up to 60
 * seconds for the worker to set the event, connects over local RPC (ncalrpc) on the channel,
 * authenticates, and passes a service proxy to the caller's delegate. The mutex is released in
 * finally once the delegate returns or throws, and the runner is disposed when Call leaves.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Google.ProtocolBuffers.Rpc;
using Google.ProtocolBuffers.Rpc.Messages;
using PelvaVio.Client.Intuit.Interfaces;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Lacerte.Implementation
{
    internal class IntuitTaxRemote : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private ProcessRunner _worker;

        public IntuitTaxRemote()
        {
        }

        public void Dispose()
        {
        }

        private string GetExec(PTProductType productType)
        {
            string ws = productType.ToString();
            // Takes the last four characters of the enum name as the folder suffix, so a value
            // named Foo2021 maps to BaseDirectory\Tax2021\PelvaVio.Client.IntuitTax.exe; a name
            // shorter than four characters makes Substring throw.
            var mAppDir = "Tax" + ws.Substring(ws.Length - 4);
            var ret = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, mAppDir), "PelvaVio.Client.IntuitTax.exe");
            return ret;
        }

        public T Call<T>(PTProductType productType, Func<IIntuitTaxService, T> callAction)
        {
            var executablePath = GetExec(productType);

            // Fresh GUIDs in N format (32 hex digits, no dashes) give each call its own event,
            // channel and mutex names.
            var localWaitHandleName = Guid.NewGuid().ToString("N");
            var channelName = Guid.NewGuid().ToString("N");
            var mutexName = Guid.NewGuid().ToString("N");

            var arguments = string.Format("Listen {0} {1} {2}",
                channelName,
                localWaitHandleName,
                mutexName);

            using (var op = Logger.Start("Spawing {0}", productType))
            {
                bool createdNew;
                using (var childIpcMutex = new Mutex(true,
                    mutexName,
                    out createdNew))
                {
                    using (var nativeHandle = new EventWaitHandle(
                        false,
                        EventResetMode.ManualReset,
                        localWaitHandleName))
                    {
                        // createdNew is false when a mutex with this name already existed, in
                        // which case ownership was not granted and the call stops here.
                        if (!createdNew)
                            throw new ArgumentException("Mutex name collision for worker process.");

                        using (_worker = new ProcessRunner(executablePath, arguments))
                        {
                            _worker.Start();

                            //Wait on handles
                            WaitHandle[] handles =
                                {
                                    _worker.ExitHandle,
                                    nativeHandle
                                };
                            // WaitAny returns 0 if the worker exits first and
                            // WaitHandle.WaitTimeout after 60 seconds; only index 1, the ready
                            // event, lets the call continue.
                            if (WaitHandle.WaitAny(handles, 60000) != 1)
                            {
                                throw new ApplicationException("Unable to start " + productType +
                                                               " worker process.");
                            }

                            // The RPC interface is identified by the GUID of the IIntuitTaxService
                            // type.
                            var serviceId = System.Runtime.InteropServices.Marshal.GenerateGuidForType(typeof (IIntuitTaxService));

                            //Obtain a connection to the remote process
                            var rpc =
                                RpcClient.ConnectRpc(serviceId,
                                                     "ncalrpc",
                                                     null,
                                                     channelName);

                            //Authenticate
                            rpc.Authenticate(RpcAuthenticationType.Self);

                            //Interpret application exeption information
                            rpc.ExceptionTypeResolution = RpcErrorTypeBehavior.OnlyLoadDependentAssemblies;

                            //Our remote dispatcher
                            using (var svc = new IntuitTaxService(rpc, true))
                            {
                                try
                                {
                                    return callAction(svc);
                                }
                                catch (Exception x)
                                {
                                    Logger.Warn(x);
                                    throw;
                                }
                                finally
                                {
                                    // ReleaseMutex must run on the thread that created the mutex
                                    // with initial ownership, which holds because the whole call
                                    // runs synchronously on one thread.
                                    childIpcMutex.ReleaseMutex();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
