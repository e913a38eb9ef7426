/*
 * Wraps one node message from a REST connection, and builds the right subclass for each message.
 * CreateNode dispatches on node type, then on entity path or properties, then on template path,
 * else falls back to a plain RestObject. Each object keeps its message and a lazily filled child
 * list. ClearCache, Refresh, Update and RefreshWith replace or reset these. Children are fetched
 * through the connection on first enumeration and kept only when that enumeration runs to the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Services;
using PelvaVio.Client.DataModel.Templates;
using BelnoRen.Core;
using BelnoRen.Proto;
using BelnoRen.Rest;
using BelnoRen.Net.Http;
using TemplateGroup = PelvaVio.Client.DataModel.Templates.TemplateGroup;

namespace PelvaVio.Client.DataModel
{
  public class RestObject : IEnumerable<RestObject>
  {
    private readonly RestConnection _conn;
    private NodeResponse.Types.Message _node;
    private RestObjectList<RestObject> _children;

    /// <summary>
    /// Maps an explicit node type to its subclass; a type missing here yields a plain RestObject.
    /// </summary>
    private static readonly Dictionary<NodeType, Converter<CreateParams, RestObject>> Converters =
      new Dictionary<NodeType, Converter<CreateParams, RestObject>>
    {
      {NodeType.NavigationRootNode, c => new NavigationRoot(c.Connection, c.Message)},
      {NodeType.AccountNode, c => new AccountNode(c.Connection, c.Message)},
      {NodeType.ContainerNode, c => new ContainerNode(c.Connection, c.Message)},
      {NodeType.VaultNode, c => new VaultNode(c.Connection, c.Message)},
      {NodeType.FolderNode, c => new FolderNode(c.Connection, c.Message)},
      {NodeType.FileNode, c => new FileNode(c.Connection, c.Message)},
      {NodeType.EntityNode, c => new EntityNode(c.Connection, c.Message)},
      {NodeType.GroupNode, c => new GroupNode(c.Connection, c.Message)},
      {NodeType.UserNode, c => new UserNode(c.Connection, c.Message)},
    };

    protected internal static RestObject CreateNode(RestConnection conn, NodeResponse.Types.Message child)
    {
      Converter<CreateParams, RestObject> d;
      // The node type takes precedence. Entity and template checks apply only when the message has
      // no node type.
      if (child.HasNodeType)
      {
        if (Converters.TryGetValue(child.NodeType, out d))
          return d(new CreateParams
            {
              Connection = conn,
              Message = child,
            });
      }
      else if (child.Uri.StartsWith("/nodes/entity", StringComparison.Ordinal) || (child.HasEntityExProperties))
      {
        RestObject obj;
        // TryGetEntity returns true in every case, so entity messages are built here.
        if (AccountingRoot.TryGetEntity(conn, child, out obj))
          return obj;
        if (Converters.TryGetValue(NodeType.EntityNode, out d))
          return d(new CreateParams
            {
              Connection = conn,
              Message = child,
            });
      }
      else if (child.Uri.StartsWith("/nodes/template", StringComparison.Ordinal))
      {
        // A template path with template properties is a single template; without them it is a
        // group.
        return child.HasTemplateExProperties
          ? (RestObject) new TemplateNode(conn, child)
          : new TemplateGroup(conn, child);
      }

      return new RestObject(conn, child);
    }

    internal static RestObject FromBytes(RestConnection conn, byte[] bytes)
    {
      // Pairs with ToByteArray: bytes are parsed and dispatched through CreateNode, so the
      // subclass is restored.
      var msg = NodeResponse.Types.Message.ParseFrom(bytes);
      return CreateNode(conn, msg);
    }

    public RestObject(RestConnection conn, NodeResponse.Types.Message node)
    {
      _conn = conn;
      _node = node;
      _children = new RestObjectList<RestObject>();
    }

    public RestObject(RestConnection conn, AbsolutePath path)
      : this(conn, conn.FetchItem(path, true, null))
    { }

    public string NodePath => Uri.ToString();
    public string DavPath => DavUri.ToString();
    public string TypeName => ObjectType.ToString();

    internal virtual AbsolutePath Uri
    {
      get
      {
        // Example: Type "file" and Uuid "u1" give "/nodes/id/file/u1"; missing either falls back
        // to the message's own uri.
        return _node.VersionExProperties.HasType && _node.VersionExProperties.HasUuid
          ? new AbsolutePath(string.Format("/nodes/id/{0}/{1}", _node.VersionExProperties.Type,
                                           _node.VersionExProperties.Uuid))
          : new AbsolutePath(_node.Uri);
      }
    }

    internal AbsolutePath DavUri => new AbsolutePath(_node.DavUri);

    internal virtual NodeType ObjectType => _node.NodeType;
    public virtual string GetTypeName() => "";

    public RestConnection Connection => _conn;
    protected internal NodeResponse.Types.Message Node => _node;

    internal void ReloadFromCacheService() => ClearCache();

    protected virtual void ClearCache()
    {
      // Child entries are stripped from the stored message as well as from the child list, so
      // neither source serves stale children.
      _node = _node.ToBuilder()
                   .ClearChildren()
                   .Build();
      _children = new RestObjectList<RestObject>();
    }

    public virtual void Refresh()
    {
      ClearCache();
      // The connection's cache entry is cleared before refetching, so the fetch does not return
      // the old copy.
      Connection.ClearCache(_node.Uri);
      _node = _conn.FetchItem(Uri, false, null);
    }

    public virtual void Update()
    { _node = _conn.FetchItem(Uri, false, null); }

    /// <summary>
    /// Accepts either a message or another RestObject. Any other data forces a server fetch.
    /// </summary>
    public void RefreshWith(object data)
    {
	    // Children are cleared even when the incoming message is then ignored as older.
	    ClearCache();
	    var msg = data as NodeResponse.Types.Message;
	    if (msg == null && data is RestObject)
		    msg = ((RestObject) data)._node;
	    // The incoming message replaces the stored one only when it has the same Uri and Uuid.
	    // Example: stored version 5, incoming 4 is ignored; incoming 5 or 6 replaces it.
	    if (msg != null && _node.Uri == msg.Uri && _node.VersionExProperties.Uuid == msg.VersionExProperties.Uuid)
	    {
		    if (msg.VersionExProperties.Version < _node.VersionExProperties.Version)
			    return;
		    _node = msg;
	    }
	    else _node = _conn.FetchItem(Uri, false, null);
    }

    public virtual string Id => _node.VersionExProperties.Uuid;
    public virtual int Version => _node.VersionExProperties.Version;
    public virtual string Type => _node.VersionExProperties.Type;
    public virtual string Name => _node.Name;
    public virtual string Description => _node.Description;

    public DateTime Created
    {
      get
      {
        if (Node.HasCreatedOn)
        {
          // The offset timestamp is converted to local time; a missing value yields the current
          // time.
          var dt = DateTimeOffset.Parse(Node.CreatedOn);
          return dt.ToLocalTime().DateTime;
        }
        return DateTime.Now;
      }
    }

    public DateTime Modified
    {
      get
      {
        if (Node.HasModifiedOn)
        {
          var dt = DateTimeOffset.Parse(Node.ModifiedOn);
          return dt.ToLocalTime().DateTime;
        }
        return DateTime.Now;
      }
    }

    public string LinkUrl => Node.LinkUri;
    public string PermissionDesc => EffectivePermissionFlags.GetDisplayString(Node.YourPermissions);
    public int Permissions => Node.YourPermissions;
    /// <summary>
    /// An unknown child count counts as having children, so callers try a fetch rather than hide
    /// children.
    /// </summary>
    public virtual bool HasChildren => (_node.HasTotalChildren && _node.TotalChildren > 0) || !_node.HasTotalChildren;
    public virtual bool HasChildrenCached => _children.Initialized || _node.HasTotalChildren;
    public virtual bool HasUri => Node.HasPreviewLinkUri || Node.HasLinkUri;
    public virtual bool IsContainer => Node.HasNodeType && Node.NodeType == NodeType.ContainerNode;
    public virtual bool IsVault => Node.HasNodeType && Node.NodeType == NodeType.VaultNode;
    public virtual bool IsAccount => Node.HasNodeType && Node.NodeType == NodeType.AccountNode;
    public virtual bool IsRootNode => Node.HasNodeType && Node.NodeType == NodeType.NavigationRootNode;
    public virtual bool CanBeDeleted => EffectivePermissionFlags.CanDelete(Node.YourPermissions);
    public virtual bool CanUseESignature => false;

    public string ShortParentPath =>
      DavUri.Count >= 4 ? DavUri.Subpath(2, DavUri.Count - 3).ToString().Replace('/', '\\') : "";

    public virtual RestObject GetParent() =>
      Connection.GetFromPath(string.Format("/nodes/id/{0}/{1}", _node.VersionExProperties.ParentType,
                                           _node.VersionExProperties.ParentUuid));

    public virtual void Rename(string value, string description = null)
    {
      ClearCache();
      _node = Connection.Rename(Uri, value, description);
    }

    public IEnumerable<T> GetAsyncEnumerator<T>(bool cached, Action<NodeOptions> options = null,
      Action<int> progress = null) where T : RestObject
    {
      // An uncached call fills a throwaway list, so it never changes the stored children.
      var nodes = cached ? _children : new RestObjectList<RestObject>();
      if (nodes.Initialized)
        foreach (var node in nodes)
          if (node is T)
            yield return (T) node;
          else {}
      else
      {
        var list = new List<RestObject>();
        // Children are yielded as they arrive, so the caller sees results before the fetch
        // finishes.
        foreach (var child in _conn.FetchChildren(Node, cached, options, progress))
        {
          RestObject tmp;

          // If the document is an actual annual engagement (need to make sure it isn't a TaxEngagement and that it
          // derives from the GeneralAnnualEngagement entity) then:
          if (Node.HasEntityDefinitionExProperties            &&
             Node.EntityDefinitionExProperties.DerivesFromCount > 0 &&
             Node.EntityDefinitionExProperties.DerivesFromList[0] == "BelnoRen.Core.GeneralAnnualEngagement" &&
             Node.EntityDefinitionExProperties.ApiName != "BelnoRen.Accounting.TaxEngagement")   
          {
            tmp = new AnnualEngagement(this.Connection, child);
          }
          else
          { tmp = CreateNode(_conn, child); }

          // Every child is collected, including those filtered out by T, so the stored list is
          // complete.
          list.Add(tmp);
          if (tmp is T)
            yield return (T) tmp;
        }
        // Runs only if enumeration reaches the end; a caller that stops early leaves the cache
        // uninitialized.
        nodes.Set(list);
      }
    }

    public IEnumerable<T> GetEnumerator<T>(bool cached) where T : RestObject
    { return GetAsyncEnumerator<T>(cached).ToArray(); }

    public IEnumerator<RestObject> GetEnumerator() => GetEnumerator<RestObject>(true).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Children are stripped so the bytes hold only this node.
    /// </summary>
    public byte[] ToByteArray() => _node.ToBuilder().ClearChildren().Build().ToByteArray();

    public virtual void Delete()
    { Connection.DeleteNode(Uri); }

    public RestObject CopyTo(FolderNode folder, ReplaceOnConflict replace = ReplaceOnConflict.Fail) =>
      CreateNode(Connection, Connection.MoveOrCopyNode(DavUri, folder.DavUri, true, replace));

    public virtual RestObject MoveTo(FolderNode folder, ReplaceOnConflict replace = ReplaceOnConflict.Fail) =>
      CreateNode(Connection, Connection.MoveOrCopyNode(DavUri, folder.DavUri, false, replace));

    public void ViewInBrowser()
    {
      // HasUri also accepts a preview link alone, in which case the preview link is opened when
      // LinkUri is absent.
      if (!HasUri)
        return;
      Process.Start(Node.HasLinkUri ? Node.LinkUri : Node.PreviewLinkUri);
    }

    public bool ReadFromCache(out RestObject node)
    {
      // A cache read needs the registered service to be a CachedRestService and the node to have a
      // Uuid; otherwise node is null and false is returned.
      var cache = ServiceManager.Get<IHttpRestService>() as CachedRestService;
      NodeResponse.Types.Message msg;
      if (cache != null && Node.VersionExProperties.HasUuid && cache.FromCacheById(Node.VersionExProperties.Uuid, out msg))
      {
        node = CreateNode(Connection, msg);
        return true;
      }
      node = null;
      return false;
    }

    /// <summary>
    /// Bundles the two constructor arguments so both converter tables can hold one-argument
    /// delegates.
    /// </summary>
    internal struct CreateParams
    {
      public RestConnection Connection;
      public NodeResponse.Types.Message Message;
    }
  }
}
