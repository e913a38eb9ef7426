/*
 * Declares the contract for the vault service. IVaultApplication lists its operations, grouped by
 * app contexts, browser info, folders, documents, account and vaults. IVaultApplicationClientProxy
 * joins that contract with IVaultApplicationClient and adds a settable authentication token, a
 * timeout and a generic WebInvoke entry point. IAuthenticationToken describes credential and
 * client identity fields. Most operations take a single request object and return its matching
 * reply type, while several browser and account calls take no argument at all.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
    #region IVaultApplicationClientProxy Interface

    /// <summary>
    /// Anything implementing this proxy must satisfy both IVaultApplicationClient and the full
    /// IVaultApplication operation list, on top of the three members declared here.
    /// </summary>
    public interface IVaultApplicationClientProxy : IVaultApplicationClient, IVaultApplication
    {
        /// <summary>
        /// The token is read-write on the proxy, so callers can replace it on an existing instance
        /// rather than constructing a new proxy.
        /// </summary>
        AuthenticationToken AuthenticationTokenValue { get; set; }
        /// <summary>
        /// The interface places no range on this TimeSpan, so zero or negative values are not
        /// excluded by the contract itself.
        /// </summary>
        TimeSpan Timeout { get; set; }

        /// <summary>
        /// The method is named by string and its arguments are passed as a params object array, so
        /// nothing is checked at compile time and the caller must cast the returned object to the
        /// expected reply type.
        /// </summary>
        object WebInvoke(string method, params object[] args);
    }
    #endregion IVaultApplicationClientProxy Interface


    #region IVaultApplication Interface
    /// <summary>
    /// Each typed operation pairs a Request class with a Reply class of the same stem, so adding an
    /// operation means defining both types alongside the method.
    /// </summary>
    public interface IVaultApplication
    {
        #region AppContext Methods
        AppContextsReply GetAppContexts(AppContextsRequest request);
        CreateAppContextsReply CreateAppContexts(CreateAppContextsRequest request);
        #endregion AppContext Methods

        #region Browser Methods
        BrowserInfoReply GetBrowserInfo();
        BrowserInfo2Reply GetBrowserInfo2();
        RelatedInboxInfoReply GetRelatedInbox(RelatedInboxInfoRequest request);
        BrowserInfo3Reply GetBrowserInfo3(BrowserInfo3Request request);
        #endregion

        #region Directory Methods
        CreateChildFoldersReply CreateChildFolder(CreateChildFoldersRequest request);
        DeleteFoldersReply DeleteFolder(DeleteFoldersRequest request);
        RenameFoldersReply RenameFolder(RenameFoldersRequest request);
        MoveFoldersReply MoveFolder(MoveFoldersRequest request);
        CopyFoldersReply CopyFolder(CopyFoldersRequest request);
        #endregion

        #region Vault Methods
        /// <summary>
        /// Document content moves through per-chunk calls (this one and DocUploadChunk), each of
        /// which carries its own request and reply.
        /// </summary>
        DocDownloadChunkReply DocDownloadChunk(DocDownloadChunkRequest request);

        DocInfosReply GetDocInfos(DocInfosRequest request);
        /// <summary>
        /// The paged query and the count query take separate request types, so a caller that needs
        /// both must issue two calls.
        /// </summary>
        PagedDocInfoReply GetPagedDocInfos(PagedDocInfoRequest request);
        DocInfoCountReply GetDocInfosCount(DocInfoCountRequest request);
        UpdateDocInfosReply UpdateDocInfos(UpdateDocInfosRequest request);
        UpdateDocInfo2sReply UpdateDocInfos2(UpdateDocInfo2sRequest request);
        DeleteDocInfosReply DeleteDocInfos(DeleteDocInfosRequest request);

        MoveDocumentsReply MoveDocuments(MoveDocumentsRequest request);
        CopyDocumentToReply CopyDocumentTo(CopyDocumentToRequest request);

        GetDocumentLinkReply GetDocumentLink(GetDocumentLinkRequest request);
        AccessUsersReply GetUsersWithAcess(AccessUsersRequest request);
        SendLinkReply SendLink(SendLinkRequest request);
        PrincipalInfosReply GetPrincipalInfo(PrincipalInfosRequest request);
        PlanSupportusersReply GetPlanSupportusers(PlanSupportusersRequest request);

        DocUploadsReply GetDocUploads(DocUploadsRequest request);
        DocUploadChunkReply DocUploadChunk(DocUploadChunkRequest request);
        CreateDocUploadsReply CreateDocUploads(CreateDocUploadsRequest request);
        CreateOnlineDocUploadsReply CreateOnlineDocUploads(CreateOnlineDocUploadsRequest request);
        #endregion

        #region Folder Methods
        FoldersReply GetFolders(FoldersRequest request);
        FolderStructuresReply GetFolderStructure(FolderStructuresRequest request);

        ItemDetailReply GetItemDetailInfo(ItemDetailRequest request);
        ChangeItemDetailReply ChangeItemDetail(ChangeItemDetailRequest request);
        DeleteItemDetailReply DeleteItemDetail(DeleteItemDetailRequest request);

        NoteInfosReply GetNoteInfos(NoteInfosRequest request);
        UpdateNoteInfosReply UpdateNoteInfos(UpdateNoteInfosRequest request);
        RoleInfosReply GetRoleInfo(RoleInfosRequest request);

        #endregion Folder Methods

        #region Account Methods
        TokenInfoReply GetToken();
        ServerInfoReply GetServerInfo();
        ClientMessagesReply GetClientMessages();
        MarketplacesReply GetMarketplaces();
        MarketplaceImageReply GetMarketplaceImage(MarketplaceImageRequest request);
        SingupReply Signup(SingupRequest request);
        UpdateReply GetUpdate(UpdateRequest request);
        UpdateInfoReply GetUpdateInfo();
        UpdateUrlReply GetUpdateUrl();
        UserReply GetMyInfo();
        #endregion

        #region Vault Methods
        VaultsReply GetVaults(VaultsRequest request);
        #endregion Vault Metho
    }
    #endregion IVaultApplication Interface


    #region AuthtenicationToken Information Interface

    public interface IAuthenticationToken
    {
        string Username { get; set; }
        string Password { get; set; }
        string Token { get; set; }
        string ClientId { get; set; }
        string ClientVersion { get; set; }
        /// <summary>
        /// MaintenanceMode is an int rather than a bool, so it can carry more than two states.
        /// </summary>
        int MaintenanceMode { get; set; }
    }
    #endregion AuthtenicationToken Information Interface

}
