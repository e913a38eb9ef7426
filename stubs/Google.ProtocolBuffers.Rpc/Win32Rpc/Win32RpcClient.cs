// Stand-in for the Google.ProtocolBuffers.Rpc library, written for this project: the client end of
// a generated service. Each call sends the method name and the request message to the endpoint
// and builds the reply message, or rethrows the server's exception.
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CSharpTest.Net.RpcLibrary;
using Google.ProtocolBuffers.Rpc.Messages;

namespace Google.ProtocolBuffers.Rpc.Win32Rpc
{
    public class Win32RpcClient : IRpcDispatch, IDisposable
    {
        private readonly LocalRpcConnection _connection;

        /// <summary>
        /// A client of the service with interface id iid on the endpoint; server null is this
        /// machine. Nothing is connected before the first call.
        /// </summary>
        public Win32RpcClient(Guid iid, string protocol, string server, string endpoint)
        {
            _connection = new LocalRpcConnection(iid, protocol, server, endpoint);
        }

        public RpcErrorTypeBehavior ExceptionTypeResolution { get; set; }

        public void Authenticate(RpcAuthenticationType type)
        {
            if (type == RpcAuthenticationType.Self)
                _connection.AuthenticateAsSelf();
        }

        /// <summary>
        /// Calls the method. A call that does not get through throws RpcException; an exception
        /// the server's method threw is rethrown here as ExceptionTypeResolution allows.
        /// </summary>
        public TMessage CallMethod<TMessage, TBuilder>(string method, IMessageLite request, IBuilderLite<TMessage, TBuilder> response)
            where TMessage : IMessageLite<TMessage, TBuilder>
            where TBuilder : IBuilderLite<TMessage, TBuilder>
        {
            MemoryStream call = new MemoryStream();
            new RpcRequestHeader(method).WriteDelimitedTo(call);
            request.WriteTo(call);

            byte[] reply;
            try
            {
                reply = _connection.Execute(call.ToArray());
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
                throw new RpcException("The RPC call " + method + " failed: " + e.Message, e);
            }

            CodedInputStream input = CodedInputStream.CreateInstance(reply);
            RpcResponseHeader header = RpcResponseHeader.ParseDelimitedFrom(input);
            if (!header.Success)
                throw RebuildError(header);
            return response.MergeFrom(input).Build();
        }

        private Exception RebuildError(RpcResponseHeader header)
        {
            if (ExceptionTypeResolution == RpcErrorTypeBehavior.OnlyUseLoadedAssemblies && header.ErrorData != null)
            {
                try
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new LoadedAssembliesBinder();
                    Exception error = formatter.Deserialize(new MemoryStream(header.ErrorData.ToByteArray())) as Exception;
                    if (error != null)
                        return error;
                }
                catch (SerializationException)
                {
                    // a type that is not loaded here
                }
            }
            return new ApplicationException(header.ErrorType + ": " + header.ErrorMessage);
        }

        /// <summary>Resolves serialized types only from the assemblies this process has loaded.</summary>
        private sealed class LoadedAssembliesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                string name = new AssemblyName(assemblyName).Name;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.GetName().Name == name)
                    {
                        Type type = assembly.GetType(typeName);
                        if (type != null)
                            return type;
                    }
                }
                throw new SerializationException("Type " + typeName + " of " + assemblyName + " is not loaded.");
            }
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
