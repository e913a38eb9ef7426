/*
 * Implements the IBelnoRenServices RPC operations. Each one translates a protocol buffer request
 * into a web service request, calls the server through an AuthenticatedClientProxy and builds a
 * protocol buffer reply from the result. Connection and sign-in operations go to the
 * IConnectionManager, and transfer resumption goes to the ITransferManager, both fetched from
 * ServiceManager on each call. The other part of the class shares two fields: the token factory,
 * used for every proxy and for GetLogonToken, and the signal broadcast that Connect fills with
 * client ids. Failures are thrown as BelnoRen exceptions.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Communications.IpcSignals;
using PelvaVio.Client.Communications.Proto;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using BelnoRen;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using AppContextReply = PelvaVio.Client.Communications.Proto.AppContextReply;
using ServerInfoReply = PelvaVio.Client.Communications.Proto.ServerInfoReply;
using CreateAppContextRequest = PelvaVio.Client.Communications.Proto.CreateAppContextRequest;
using Void = PelvaVio.Client.Communications.Proto.Void;

namespace PelvaVio.Client.Web.Implementation.RpcService
{
    partial class ServiceEntryPoint : IBelnoRenServices, IDisposable
    {
        private readonly FactoryMethod<AuthenticationToken> _tokenFactory;
        /// <summary>
        /// Holds the ids of clients registered through Connect. The event handlers in the other
        /// part of the class send signals through it.
        /// </summary>
        private readonly IpcSignalBroadcast _connections;

        #region Service API

        /// <summary>
        /// Retrieves an application context.
        /// </summary>
        /// <param name="appContextRequest">The application context request.</param>
        /// <returns>The requested folder data structure</returns>
        public AppContextReply FetchAppContext(AppContextRequest appContextRequest)
        {
            // The request carries a single criteria built from the application type and lookup id.
            var request = new AppContextsRequest {
                Criteria = new AppContextRequestCriteria {Type = appContextRequest.ApplicationType, LookupId = appContextRequest.LookupId}
            };

            var reply = Proxy.GetAppContexts(request);

            // A null or empty result becomes ObjectNotFound. When several contexts match, only the
            // first is returned.
            if (reply.Items == null || reply.Items.Length == 0)
            {
                throw new BelnoRen.ObjectNotFound();
            }

            return CreateAppContextReply(reply.Items[0].Type, reply.Items[0].LookupId, reply.Items[0].Id, reply.Items[0].Name, reply.Items[0].ParentId,
                                        reply.Items[0].ParentName, reply.Items[0].Associations);
        }

        /// <summary>
        /// Builds the reply from plain values, so FetchAppContext and CreateAppContext, whose web
        /// replies have different shapes, share one mapping.
        /// </summary>
        private static AppContextReply CreateAppContextReply(string appType, string lookupId, string id, string name,
                                                             string parentId, string parentName, IEnumerable<FolderAssociation> associations)
        {
            var builder = new AppContextReply.Builder()
                .SetId(id)
                .SetName(name)
                .SetLookupId(lookupId)
                .SetParentId(parentId)
                .SetParentName(parentName)
                .SetApplicationType(appType);

            return builder.Build();
        }

        /// <summary>
        /// Creates an application context.
        /// </summary>
        /// <param name="createAppContextRequest">The create application context request.</param>
        /// <returns></returns>
        public AppContextReply CreateAppContext(CreateAppContextRequest createAppContextRequest)
        {
            // Wraps the single requested context in a one-item batch, mapping ApplicationType to
            // Type.
            var request = new CreateAppContextsRequest {
                Items = new[] {new PelvaVio.Client.Web.Interfaces.CreateAppContextRequest {
                    LookupId = createAppContextRequest.LookupId,
                    Name = createAppContextRequest.Name,
                    ParentId = createAppContextRequest.ParentId,
                    Type = createAppContextRequest.ApplicationType
                }}
            };

            var reply = Proxy.CreateAppContexts(request);

            // Only the first reply item is read, matching the one item sent. An unsuccessful item
            // is rethrown as UnknownException carrying the server's error text.
            if (!reply.Items[0].Success)
            {
                throw new BelnoRen.UnknownException(reply.Items[0].Error);
            }

            // Application type and name come from the request, while the id, lookup id and parent
            // details come from the server's reply, so the client receives the values the server
            // assigned.
            return CreateAppContextReply(createAppContextRequest.ApplicationType, reply.Items[0].Info.LookupId, reply.Items[0].Info.Id,
                                         createAppContextRequest.Name, reply.Items[0].Info.ParentId, reply.Items[0].Info.ParentName, reply.Items[0].Info.Associations);
        }

        /// <summary>
        /// Retrieves the server information.
        /// </summary>
        /// <param name="serverInfoRequest">The server information request.</param>
        /// <returns>the version number back</returns>
        public ServerInfoReply GetServerInfo(ServerInfoRequest serverInfoRequest)
        {
            // Reading Proxy once keeps both calls below on the same proxy and token. Each read of
            // Proxy builds a new proxy and calls the token factory again.
            var proxy = Proxy;
            var now = DateTime.Now;
            var serverInfoReply = proxy.GetServerInfo();
            var user = proxy.GetMyInfo();

            // Writes the elapsed time of the two server calls to the console.
            Console.WriteLine(DateTime.Now - now);

            var reply = new ServerInfoReply.Builder()
               .SetMaxFileSize(serverInfoReply.MaxFileSize)
               .SetRecommendedFileChunking((int) Math.Min(int.MaxValue, serverInfoReply.ChunkThreshold))
               .SetServerVersion(new System.Version(serverInfoReply.MajorVersion, serverInfoReply.MinorVersion))
               .SetUserInfo(new UserInfo.Builder()
                            .SetUserId(user.Id)               
                            .SetEmail(user.Email)
                            .SetDisplayName(user.Name).Build());

            return reply.Build();
        }

        /// <summary>
        /// Connects a specific SDK client.
        /// </summary>
        /// <param name="registerSdkClient">The register sdk client.</param>
        /// <returns></returns>
        public NetworkStatusReply Connect(RegisterSdkClient registerSdkClient)
        {
            // A request without a client id is not registered, but it still receives the current
            // network status.
            if (registerSdkClient.HasClientId)
            {
                _connections.Add(registerSdkClient.ClientId);
            }

            // Reuses GetNetworkStatus with the default request message.
            return GetNetworkStatus(NetworkStatusRequest.DefaultInstance);
        }

        /// <summary>
        /// Retrieves the security token required for any web browsr or web service authentication
        /// </summary>
        /// <param name="logonToken">The request.</param>
        /// <returns>the security token</returns>
        public LogonToken GetLogonToken(LogonToken logonToken)
        {
            // The incoming message is not read; each call asks the factory for a current token.
            var token = _tokenFactory();

            return new LogonToken.Builder()
                .SetEmail(token.Username)
                .SetToken(token.Token)
                .SetDomainPrefix(ConfigManager.Instance.GetAppProperty("PelvaVioDomainPrefix") ?? String.Empty)
                .Build();
        }

        /// <summary>
        /// Gets the network state.
        /// </summary>
        /// <param name="networkStatusRequest">The remote network state request.</param>
        /// <returns>The remote network state</returns>
        public NetworkStatusReply GetNetworkStatus(NetworkStatusRequest networkStatusRequest)
        {
            // The state is read once, before any action below. The reply therefore describes the
            // connection as it was when the request arrived, not the outcome of a sign-in,
            // sign-off or wait that the request triggers.
            ConnectionDetails state = ServiceManager.Get<IConnectionManager>().ConnectionDetails;

            // Sign-in is requested only while the network is connected and the user is either
            // signed off, or sign-in is required and the caller asked for it. For example,
            // Connected plus SignedOff triggers a request even when RequestSignIn is false, and
            // that false is passed on as the argument.
            if ((state.NetworkStatus == NetworkStatus.Connected) &&
                ((state.SignInStatus == SignInStatus.SignedOff) ||
                 ((state.SignInStatus == SignInStatus.SignInRequired) && networkStatusRequest.RequestSignIn)))
            {
                ServiceManager.Get<IConnectionManager>().RequestSignIn(networkStatusRequest.RequestSignIn);
            }

            // At most one of waiting, signing off or invalidating the session runs per call, in
            // that order of priority.
            if (networkStatusRequest.WaitForSignIn)
            {
                // The waiter subscribes to connection events only for the wait. It throws
                // TimeoutException if sign-in does not start, or does not finish, in time.
                using (var waiter = new WaitForSignInComplete())
                {
                    waiter.Wait();
                }
            }
            else if (networkStatusRequest.SignOff)
            {
                ServiceManager.Get<IConnectionManager>().SignOff();
            }
            else if (networkStatusRequest.InvalidateSession)
            {
                InvalidateSessionEventArgs.PublishSync();
            }

            var result = new NetworkStatusReply.Builder();
            // Network and service availability are both derived from the same Connected check.
            result.SetIsNetworkAvailable(state.NetworkStatus == NetworkStatus.Connected);
            result.SetIsServiceAvailable(state.NetworkStatus == NetworkStatus.Connected);
            result.SetIsServiceReadonly(ServiceManager.Get<IConnectionManager>().ReadOnly != ReadOnlyStatus.Enabled);
            // The sign-in status enum is passed to SetIsUserSignedIn unchanged.
            result.SetIsUserSignedIn(state.SignInStatus);

            return result.Build();
        }

        /// <summary>
        /// Tries to ResumeTransfer
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        public Void ResumeTransfer(ResumeTransferRequest request)
        {
            ServiceManager.Get<ITransferManager>().ResumeUpload(request.UploadId, request.Silent);

            return Void.DefaultInstance;
        }

        #endregion

        /// <summary>
        /// Each read creates a new proxy with a fresh token from the factory, so code that needs
        /// one proxy for several calls must keep the instance.
        /// </summary>
        private AuthenticatedClientProxy Proxy => new AuthenticatedClientProxy(_tokenFactory());
    }
}
