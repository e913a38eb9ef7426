/*
 * Service contract for the vault application: each operation maps one typed request object to one
 * typed reply, and parameterless ones such as GetToken, GetServerInfo or GetMyInfo take no input.
 * The operations cover app contexts, browser and inbox views, folders, documents with chunked
 * upload and download, item details, notes, roles, marketplaces, client updates, the current user
 * and vaults. The interface fixes only signatures, not call order or error handling, and
 * IVaultApplicationServer adds Authenticate on top of it.
 */
using System.Security.Cryptography;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using BelnoRen.Exceptions;

namespace PelvaVio.Shared.Web.Interfaces
{
	public interface IVaultApplication
	{
		AppContextsReply GetAppContexts(AppContextsRequest request);

		CreateAppContextsReply CreateAppContexts(CreateAppContextsRequest request);

		BrowserInfoReply GetBrowserInfo();

		BrowserInfo2Reply GetBrowserInfo2();

		RelatedInboxInfoReply GetRelatedInbox( RelatedInboxInfoRequest request);

		BrowserInfo3Reply GetBrowserInfo3(BrowserInfo3Request request);

		CreateChildFoldersReply CreateChildFolder(CreateChildFoldersRequest request);

		DeleteFoldersReply DeleteFolder(DeleteFoldersRequest request);

		RenameFoldersReply RenameFolder(RenameFoldersRequest request);

		MoveFoldersReply MoveFolder(MoveFoldersRequest request);

		CopyFoldersReply CopyFolder(CopyFoldersRequest request);

		SingupReply Signup(SingupRequest request);

		DocDownloadChunkReply DocDownloadChunk(DocDownloadChunkRequest request);

		DocInfosReply GetDocInfos(DocInfosRequest request);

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

		FoldersReply GetFolders(FoldersRequest request);

    FolderStructuresReply GetFolderStructure(FolderStructuresRequest request);

		/// <summary>
		/// DeleteItemDetailRequest identifies the item by its old folder id and MetaData, and both
		/// the change and delete replies report Success plus an Error string.
		/// </summary>
		ItemDetailReply GetItemDetailInfo(ItemDetailRequest request);

		ChangeItemDetailReply ChangeItemDetail(ChangeItemDetailRequest request);

		DeleteItemDetailReply DeleteItemDetail(DeleteItemDetailRequest request);

		NoteInfosReply GetNoteInfos(NoteInfosRequest request);

		/// <summary>
		/// UpdateNoteInfos takes NoteInfoReply objects back as input together with
		/// AllowPartialSuccess, and answers with UpdateNoteInfoReply items that each carry Success,
		/// Error and an Info record.
		/// </summary>
		UpdateNoteInfosReply UpdateNoteInfos(UpdateNoteInfosRequest request);

		RoleInfosReply GetRoleInfo(RoleInfosRequest request);

		TokenInfoReply GetToken();
	
		ServerInfoReply GetServerInfo();

		ClientMessagesReply GetClientMessages();

		MarketplacesReply GetMarketplaces();

		MarketplaceImageReply GetMarketplaceImage(MarketplaceImageRequest request);

		/// <summary>
		/// GetUpdateInfo reports Chunks, ChunkSize and per-chunk MD5 values; GetUpdate takes an
		/// UpdateRequest with a Chunk number and returns bytes in Data with an MD5CheckSum string.
		/// </summary>
		UpdateReply GetUpdate(UpdateRequest request);
	
	  UpdateInfoReply GetUpdateInfo();

	  UpdateUrlReply  GetUpdateUrl();
	
		UserReply GetMyInfo();

		VaultsReply GetVaults(VaultsRequest request);

	}
}
