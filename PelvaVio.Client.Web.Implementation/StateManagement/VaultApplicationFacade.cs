/*
 * Maps IVaultApplicationClient calls onto named remote web methods. Most methods hand their
 * request to the IConnectionManager resolved from ServiceManager through Invoke, naming the remote
 * method by string and casting the reply. The three update calls go instead through WebInvoke. For
 * each attempt, WebInvoke builds a new VaultApplicationClient and routes it through the domain
 * manager. On a WebException it requests a subdomain rotation, waits and tries again. Signup calls
 * a VaultApplicationClient directly and uses neither path.
 */
using System;
using System.Threading;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;

namespace PelvaVio.Client.Web.Implementation.StateManagement
{
	/// <summary>
	/// The attribute pairs this class with IVaultApplicationClient for the Server location and Web
	/// configuration. The class keeps no fields, so every call starts from the shared services.
	/// </summary>
	[ServiceImplementation(ServiceLocation.Server, ServiceConfiguration.Web, typeof(IVaultApplicationClient))]
	internal class VaultApplicationFacade : IVaultApplicationClient
	{
		  /// <summary>
		  /// Looked up from ServiceManager on every access rather than stored, so each call uses
		  /// whichever IConnectionManager is registered at that moment.
		  /// </summary>
		  private IConnectionManager ConMgr
		  {
				get { return ServiceManager.Instance.Get<IConnectionManager>(); }
		  }

		/// <summary>
		/// The name string goes unchanged to InvokeWebMethod, so it must match the remote method
		/// exactly, whatever the C# method is called. The reply is cast directly: a reply of
		/// another type throws InvalidCastException, while a null reply comes back as null.
		/// </summary>
		private T Invoke<T>(string name, params object[] args)
		{
			return (T) ConMgr.InvokeWebMethod(name, args);
		}

		public CreateAppContextsReply CreateAppContexts(CreateAppContextsRequest request)
		{
			return Invoke<CreateAppContextsReply>("CreateAppContexts", request);
		}

		public CreateDocUploadsReply CreateDocUploads(CreateDocUploadsRequest request)
		{
			return Invoke<CreateDocUploadsReply>("CreateDocUploads", request);
		}

		public MoveDocumentsReply MoveDocuments(MoveDocumentsRequest request)
		{
			return Invoke<MoveDocumentsReply>("MoveDocuments", request);
		}

		/// <summary>
		/// Methods without a request pass no arguments, so InvokeWebMethod receives an empty args
		/// array.
		/// </summary>
		public ClientMessagesReply GetClientMessages()
		{
			return Invoke<ClientMessagesReply>("GetClientMessages");
		}

		public DeleteDocInfosReply DeleteDocInfos(DeleteDocInfosRequest request)
		{
			return Invoke<DeleteDocInfosReply>("DeleteDocInfos", request);
		}

		public DocDownloadChunkReply DocDownloadChunk(DocDownloadChunkRequest request)
		{
			return Invoke<DocDownloadChunkReply>("DocDownloadChunk", request);
		}

		public DocUploadChunkReply DocUploadChunk(DocUploadChunkRequest request)
		{
			return Invoke<DocUploadChunkReply>("DocUploadChunk", request);
		}

		public AppContextsReply GetAppContexts(AppContextsRequest request)
		{
			return Invoke<AppContextsReply>("GetAppContexts", request);
		}

		public DocInfosReply GetDocInfos(DocInfosRequest request)
		{
			return Invoke<DocInfosReply>("GetDocInfos", request);
		}

		public PagedDocInfoReply GetPagedDocInfos(PagedDocInfoRequest request)
		{
			return Invoke<PagedDocInfoReply>("GetPagedDocInfos", request);
		}

		public DocInfoCountReply GetDocInfosCount(DocInfoCountRequest request)
		{
			return Invoke<DocInfoCountReply>("GetDocInfosCount", request);
		}

		public DocUploadsReply GetDocUploads(DocUploadsRequest request)
		{
			return Invoke<DocUploadsReply>("GetDocUploads", request);
		}

		public FoldersReply GetFolders(FoldersRequest request)
		{
			return Invoke<FoldersReply>("GetFolders", request);
		}

		public UserReply GetMyInfo()
		{
			return Invoke<UserReply>("GetMyInfo");
		}

		public NoteInfosReply GetNoteInfos(NoteInfosRequest request)
		{
			return Invoke<NoteInfosReply>("GetNoteInfos", request);
		}

		public ServerInfoReply GetServerInfo()
		{
			return Invoke<ServerInfoReply>("GetServerInfo");
		}

		public VaultsReply GetVaults(VaultsRequest request)
		{
			return Invoke<VaultsReply>("GetVaults", request);
		}

		public UpdateDocInfosReply UpdateDocInfos(UpdateDocInfosRequest request)
		{
			return Invoke<UpdateDocInfosReply>("UpdateDocInfos", request);
		}

		public UpdateNoteInfosReply UpdateNoteInfos(UpdateNoteInfosRequest request)
		{
			return Invoke<UpdateNoteInfosReply>("UpdateNoteInfos", request);
		}

		public GetDocumentLinkReply GetDocumentLink(GetDocumentLinkRequest request)
		{
			return Invoke<GetDocumentLinkReply>("GetDocumentLink", request);
		}

		public RoleInfosReply GetRoleInfo(RoleInfosRequest request)
		{
			return Invoke<RoleInfosReply>("GetRoleInfo", request);
		}

		/// <summary>
		/// Unlike Invoke, the reply is converted with as, so a reply of another type yields null
		/// instead of an exception. These calls also retry through WebInvoke.
		/// </summary>
		public UpdateReply GetUpdate(UpdateRequest request)
		{
			return WebInvoke("GetUpdate", request) as UpdateReply;
		}

		public UpdateInfoReply GetUpdateInfo()
		{
			return WebInvoke("GetUpdateInfo") as UpdateInfoReply;
		}

		public UpdateUrlReply GetUpdateUrl()
		{
			return WebInvoke("GetUpdateUrl") as UpdateUrlReply;
		}

		/// <summary>
		/// Only WebException leads to a retry; any other exception leaves the method at once.
		/// </summary>
		private object WebInvoke(string method, params object[] args)
		{
			/* The origin of this explicit try/catch loop is that there is a scenario where ws.dll doesn't necessarily
			 * connect directly to the server selected in the client.  For example, if you explicitly select a specific server
			 * in the config and that becomes the default vault server for connections, an error on that server will be detected
			 * and this code thinks the error is coming from the default server.  A cleaner way to deal with this,
			 * which would require mucking around with the proxy code, would be to leave this here but record the actual
			 * uri that we eventually hit in a subdomainmanager, so next time we use it we'd use that one instead of
			 * rotating through which subdomain we think it was.  For now this approach works */
			VaultApplicationClient facade = null;
			// The counter advances only in the catch block. With a retry limit of N, the call is
			// tried N + 1 times before the last WebException is rethrown with its original stack
			// trace.
			for (int rotationCount = 0;;)
			{
				try
				{
					// A new client for each attempt, so no state of the failed client is reused by
					// the next attempt.
					facade = new VaultApplicationClient();
					ConnectionManager.ProcessThroughDomainManager(facade);
					return facade.WebInvoke(method, args);
				}
				catch (System.Net.WebException)
				{
					rotationCount++;
					if (rotationCount > RetryHelper.RETRY_LIMIT) throw;

					// The URI is read from the client that just failed, so the rotation request
					// names the endpoint that attempt was given before the next attempt is routed
					// again.
					DomainManager.RequestSubdomainSuffixRotation(ConnectionManager.ExtractUri(facade));
					// The wait grows with each attempt. On the first retry, Next(100, 500) gives
					// 100 to 499 ms, times 1. On the second, Next(200, 500) gives 200 to 499,
					// times 2, so 400 to 998 ms. A new Random is created each time.
					Thread.Sleep(rotationCount*(new Random().Next(100*rotationCount, 500)));
				}
			}
		}

		/// <summary>
		/// Get Marketplaces from the server.
		/// </summary>
		public MarketplacesReply GetMarketplaces()
		{
            return Invoke<MarketplacesReply>("GetMarketplaces");
		}

		public MarketplaceImageReply GetMarketplaceImage(MarketplaceImageRequest request)
		{
			return Invoke<MarketplaceImageReply>("GetMarketplaceImage", request);

		}

		public CreateChildFoldersReply CreateChildFolder(CreateChildFoldersRequest request)
		{
			return Invoke<CreateChildFoldersReply>("CreateChildFolder",request);
		}

		public DeleteFoldersReply DeleteFolder(DeleteFoldersRequest request)
		{
			return Invoke<DeleteFoldersReply>("DeleteFolder",request);
		}

		public RenameFoldersReply RenameFolder(RenameFoldersRequest request)
		{
			return Invoke<RenameFoldersReply>("RenameFolder",request);
		}

		public MoveFoldersReply MoveFolder(MoveFoldersRequest request)
		{
			return Invoke<MoveFoldersReply>("MoveFolder",request);
		}

		public CopyFoldersReply CopyFolder(CopyFoldersRequest request)
		{
			return Invoke<CopyFoldersReply>("CopyFolder",request);
		}

		public FolderStructuresReply GetFolderStructure(FolderStructuresRequest request)
		{
			return Invoke<FolderStructuresReply>("GetFolderStructure", request);
		}

		public UpdateDocInfo2sReply UpdateDocInfos2(UpdateDocInfo2sRequest request)
		{
			return Invoke<UpdateDocInfo2sReply>("UpdateDocInfos2", request);
		}

		public CreateOnlineDocUploadsReply CreateOnlineDocUploads (CreateOnlineDocUploadsRequest request)
		{
			return Invoke<CreateOnlineDocUploadsReply>("CreateOnlineDocUploads", request);
		}

		public CopyDocumentToReply CopyDocumentTo(CopyDocumentToRequest request)
		{
			return Invoke<CopyDocumentToReply>("CopyDocumentTo",request);
		}

		public BrowserInfoReply GetBrowserInfo()
		{
			return Invoke<BrowserInfoReply>("GetBrowserInfo");
		}

		public BrowserInfo2Reply GetBrowserInfo2()
		{
			return Invoke<BrowserInfo2Reply>("GetBrowserInfo2");
		}

		public BrowserInfo3Reply GetBrowserInfo3(BrowserInfo3Request request)
		{
			return Invoke<BrowserInfo3Reply>("GetBrowserInfo3", request);
		}

		public RelatedInboxInfoReply GetRelatedInbox(RelatedInboxInfoRequest request)
		{
			return Invoke<RelatedInboxInfoReply>("GetRelatedInbox", request);
		}

		public ItemDetailReply GetItemDetailInfo(ItemDetailRequest request)
		{
			return Invoke<ItemDetailReply>("GetItemDetailInfo", request);
		}

		public ChangeItemDetailReply ChangeItemDetail(ChangeItemDetailRequest request)
		{
			return Invoke<ChangeItemDetailReply>("ChangeItemDetail", request);
		}

		public DeleteItemDetailReply DeleteItemDetail(DeleteItemDetailRequest request)
		{
			return Invoke<DeleteItemDetailReply>("DeleteItemDetail", request);
		}

		public AccessUsersReply GetUsersWithAcess(AccessUsersRequest request)
		{
			return Invoke<AccessUsersReply>("GetUsersWithAcess", request);
		}

		public SendLinkReply SendLink(SendLinkRequest request)
		{
			return Invoke<SendLinkReply>("SendLink", request);
		}

		public PrincipalInfosReply GetPrincipalInfo(PrincipalInfosRequest request)
		{
			return Invoke<PrincipalInfosReply>("GetPrincipalInfo",request);
		}

		public PlanSupportusersReply GetPlanSupportusers(PlanSupportusersRequest request)
		{
			return Invoke<PlanSupportusersReply>("GetPlanSupportusers",request);
		}

		/// <summary>
		/// Signup skips both the connection manager and WebInvoke. It calls a new
		/// VaultApplicationClient directly, with no domain-manager routing and no retry on
		/// WebException.
		/// </summary>
		public SingupReply Signup(SingupRequest request)
		{
			var vaultApplicationFacade = new VaultApplicationClient();
			return vaultApplicationFacade.Signup(request);
		}

		public TokenInfoReply GetToken()
		{
			// Like the other methods without a request, GetToken goes through the connection
			// manager with an empty argument array and a direct cast of the reply.
			return Invoke<TokenInfoReply>("GetToken");
		}
	}
}
