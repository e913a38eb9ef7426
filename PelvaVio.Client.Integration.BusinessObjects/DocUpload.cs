using System;

using BelnoRen.Client;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Integration.BusinessObjects
{
  /// <summary>
  /// A document sent to the vault by an outside program, with the caller's sign-in token on every
  /// call: the record is created first (Save), then its chunks are sent (Upload). An online
  /// document is only a link (its URI) and is created in one call. Once saved, the document can be
  /// copied under other transactions or deleted again.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DocUpload : IDisposable
  {
    private string _id;
    private string _parentId;
    private string _name;
    private string _description;
    private string _originalPath;
    private string _documentUri;
    private string _computerId;
    private string _mimeType;
    private string _md5CheckSum;
    private MetaData _metaData;
    private int _chunks;
    private int _chunkSize;
    private bool _compressed;
    private long _length;
    private long _originalLength;

    public static DocUpload New()
    {
      return new DocUpload();
    }

    #region properties

    /// <summary>
    /// The server's id of the document, set by Save or SaveAndUploadAnOnlineDocument.
    /// </summary>
    public string Id
    {
      get { return _id; }
    }

    public string ParentId
    {
      get { return _parentId; }
      set { _parentId = value; }
    }

    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }

    public string OriginalPath
    {
      get { return _originalPath; }
      set { _originalPath = value; }
    }

    public string DocumentUri
    {
      get { return _documentUri; }
      set { _documentUri = value; }
    }

    public string ComputerId
    {
      get { return _computerId; }
      set { _computerId = value; }
    }

    public string MimeType
    {
      get { return _mimeType; }
      set { _mimeType = value; }
    }

    public string MD5CheckSum
    {
      get { return _md5CheckSum; }
      set { _md5CheckSum = value; }
    }

    public MetaData MetaData
    {
      get { return _metaData; }
      set { _metaData = value; }
    }

    public int Chunks
    {
      get { return _chunks; }
      set { _chunks = value; }
    }

    public int ChunkSize
    {
      get { return _chunkSize; }
      set { _chunkSize = value; }
    }

    public bool Compressed
    {
      get { return _compressed; }
      set { _compressed = value; }
    }

    public long Length
    {
      get { return _length; }
      set { _length = value; }
    }

    public long OriginalLength
    {
      get { return _originalLength; }
      set { _originalLength = value; }
    }

    #endregion

    /// <summary>
    /// Creates the upload record on the server; its id is then the document's id.
    /// </summary>
    public void Save(AuthenticationToken token)
    {
      CreateDocUploadRequest r = new CreateDocUploadRequest();
      r.ParentId = _parentId;
      r.Name = _name;
      r.Description = _description;
      r.LocalPath = _originalPath;
      r.ComputerID = _computerId;
      r.MetaData = _metaData;
      r.Length = _length;
      r.OriginalLength = _originalLength;
      r.Compressed = _compressed;
      r.ChunkSize = _chunkSize;
      r.Chunks = _chunks;
      r.MimeType = _mimeType;
      r.MD5CheckSum = _md5CheckSum;

      CreateDocUploadsReply reply = new AuthenticatedClientProxy(token).CreateDocUploads(new CreateDocUploadsRequest(new CreateDocUploadRequest[] { r }, false));
      ELTABEX_ErrorUploadingDocumentException.Assert(reply.Items != null && reply.Items.Length == 1, _name);
      ELTABEX_ErrorUploadingDocumentException.Assert(reply.Items[0].Success, reply.Items[0].Error);
      _id = reply.Items[0].Info.Id;
    }

    /// <summary>
    /// Sends one chunk of a saved upload, with the MD5 of the bytes sent.
    /// </summary>
    public static void Upload(DocChunk chunk, AuthenticationToken token)
    {
      DocUploadChunkRequest request = new DocUploadChunkRequest(chunk.FileChunk.Chunk, chunk.FileChunk.File.Data, chunk.Id, chunk.FileChunk.ComputeMD5Hash());
      DocUploadChunkReply reply = new AuthenticatedClientProxy(token).DocUploadChunk(request);
      ELTABEX_ErrorUploadingDocumentException.Assert(reply.Success, reply.Error);
    }

    /// <summary>
    /// Creates the document as a link to DocumentUri.
    /// </summary>
    public void SaveAndUploadAnOnlineDocument(AuthenticationToken token)
    {
      CreateOnlineDocUploadRequest r = new CreateOnlineDocUploadRequest();
      r.ParentId = _parentId;
      r.Name = _name;
      r.Description = _description;
      r.Uri = _documentUri;
      r.LocalPath = _originalPath;
      r.ComputerID = _computerId;
      r.MetaData = _metaData;

      CreateOnlineDocUploadsReply reply = new AuthenticatedClientProxy(token).CreateOnlineDocUploads(new CreateOnlineDocUploadsRequest(new CreateOnlineDocUploadRequest[] { r }, false));
      ELTABEX_ErrorUploadingDocumentException.Assert(reply.Items != null && reply.Items.Length == 1, _name);
      ELTABEX_ErrorUploadingDocumentException.Assert(reply.Items[0].Success, reply.Items[0].Error);
      _id = reply.Items[0].Info.Id;
    }

    /// <summary>
    /// Copies the saved document under each transaction's folder, with its link.
    /// </summary>
    public void CopyTo(AuthenticationToken token, TransactionAssociation[] transactionAssociations)
    {
      CopyDocumentToReply reply = new AuthenticatedClientProxy(token).CopyDocumentTo(new CopyDocumentToRequest(_id, transactionAssociations));
      ELTABEX_ErrorUploadingDocumentException.Assert(reply.Success, reply.Error);
    }

    /// <summary>
    /// Deletes the saved document from the server.
    /// </summary>
    public void Delete(AuthenticationToken token)
    {
      DeleteDocInfoRequest item = new DeleteDocInfoRequest();
      item.Id = _id;
      DeleteDocInfosReply reply = new AuthenticatedClientProxy(token).DeleteDocInfos(new DeleteDocInfosRequest(new DeleteDocInfoRequest[] { item }, false));
      foreach (DeleteDocInfoReply r in reply.Items)
      {
        ELTABEX_ErrorUploadingDocumentException.Assert(r.Success, r.Error);
      }
    }

    /// <summary>
    /// The record holds no local resources; the chunks and files belong to the caller.
    /// </summary>
    public void Dispose()
    {
    }
  }
}
