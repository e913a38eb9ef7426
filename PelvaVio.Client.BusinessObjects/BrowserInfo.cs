using System;
using System.Collections.Generic;
using Csla;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// The folder tree of the vault as the document browser shows it, fetched from the service in
    /// one call. Each node knows its parent and children; a path of names ("ClientA/2019") leads
    /// from the root to a node.
    /// </summary>
    [Serializable]
    public class BrowserInfo : ReadOnlyBase<BrowserInfo>
    {
        #region Proxy

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        #endregion

        private BrowserInfo _parent;
        private BrowserInfoReply _reply;
        private List<BrowserInfo> _children;

        #region Constructors

        protected BrowserInfo()
        {
        }

        protected BrowserInfo(BrowserInfo parent, BrowserInfoReply item)
        {
            _parent = parent;
            Load(item);
        }

        #endregion

        #region Child Factory Methods

        protected virtual BrowserInfo CreateChild(BrowserInfoReply child)
        {
            return new BrowserInfo(this, child);
        }

        private void Load(BrowserInfoReply item)
        {
            _reply = item;
            _children = new List<BrowserInfo>();
            if (item.Children != null)
            {
                foreach (BrowserInfoReply child in item.Children)
                {
                    _children.Add(CreateChild(child));
                }
            }
        }

        #endregion

        #region Properties

        public string Id
        {
            get { return _reply.Id; }
        }

        public string Name
        {
            get { return _reply.Name; }
        }

        public BrowserInfo Parent
        {
            get { return _parent; }
        }

        public BrowserInfo Root
        {
            get
            {
                BrowserInfo root = this;
                while (root._parent != null)
                {
                    root = root._parent;
                }
                return root;
            }
        }

        /// <summary>
        /// The parent of the 'Inboxes' node.
        /// </summary>
        public virtual BrowserInfo InboxesRoot
        {
            get { return BrowserInbox.Get(); }
        }

        /// <summary>
        /// The parent to the 'Folders' node.
        /// </summary>
        public virtual BrowserInfo FoldersRoot
        {
            get { return Root; }
        }

        /// <summary>
        /// True for the inbox tree, which holds only the inbox nodes of the vault.
        /// </summary>
        public virtual bool IsInboxOnly
        {
            get { return false; }
        }

        /// <summary>
        /// How many leading names of a path name the tree's own top levels (the root itself for
        /// the inbox tree, whose paths start with the inbox node's name).
        /// </summary>
        protected virtual int FirstLevelDepth
        {
            get { return 0; }
        }

        /// <summary>
        /// The names from the top of the tree down to this node, joined by '/'; Traverse of the
        /// root with this path comes back here.
        /// </summary>
        public string FullPath
        {
            get
            {
                List<string> names = new List<string>();
                for (BrowserInfo node = this; node != null; node = node._parent)
                {
                    names.Insert(0, node.Name);
                }
                names.RemoveRange(0, Math.Max(0, 1 - FirstLevelDepth));
                return string.Join("/", names.ToArray());
            }
        }

        public IEnumerable<BrowserInfo> GetFolders()
        {
            return _children;
        }

        #region Browser Display

        private static System.Windows.Forms.ImageList _imageList;

        /// <summary>
        /// The images of the folder tree for tool strips and trees: index 0 a folder, 1 an inbox.
        /// </summary>
        public static System.Windows.Forms.ImageList ImageList
        {
            get
            {
                if (_imageList == null)
                {
                    System.Windows.Forms.ImageList images = new System.Windows.Forms.ImageList();
                    images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                    images.Images.Add("folder", global::PelvaVio.Resources.Artwork.folder_16);
                    images.Images.Add("inbox", global::PelvaVio.Resources.Artwork.inbox_16);
                    _imageList = images;
                }
                return _imageList;
            }
        }

        /// <summary>
        /// The index of this node's image in ImageList.
        /// </summary>
        public int ImageIndex
        {
            get { return _reply.Inbox ? 1 : 0; }
        }

        /// <summary>
        /// What the node is, for messages: "inbox" or "folder".
        /// </summary>
        public string DisplayType
        {
            get { return _reply.Inbox ? "inbox" : "folder"; }
        }

        /// <summary>
        /// The path of the node for display.
        /// </summary>
        public string FullName
        {
            get { return FullPath; }
        }

        public bool HasFolders
        {
            get { return _children.Count > 0; }
        }

        #endregion

        #region Rights

        // The tree the service gives lists only the folders the user may open and fill, and
        // carries no rights of its own; the service checks each operation again.

        public bool CanRead
        {
            get { return true; }
        }

        public bool CanCreateFiles
        {
            get { return true; }
        }

        public bool CanContainFiles
        {
            get { return true; }
        }

        #endregion

        #region Documents

        /// <summary>
        /// The documents stored in this folder, by name.
        /// </summary>
        public IDocInfoEnumerator GetDocuments()
        {
            PelvaVio.Shared.DataLayer.Criteria.Interfaces.DocInfoRequestCriteria criteria = new PelvaVio.Shared.DataLayer.Criteria.Interfaces.DocInfoRequestCriteria();
            criteria.ParentId = Id;
            return DocInfoEnumerator.FromCriteria(criteria, PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.DocumentOrdering.Name, PelvaVio.Shared.DataLayer.Criteria.Interfaces.SortDirection.Ascending);
        }

        /// <summary>
        /// A new upload into this folder, named automatically.
        /// </summary>
        public DocUpload CreateUpload()
        {
            DocUpload upload = DocUpload.New();
            upload.ParentId = Id;
            upload.Name = AutoName;
            upload.Description = AutoDescription;
            return upload;
        }

        /// <summary>
        /// The name an upload into this folder gets automatically.
        /// </summary>
        public string AutoName
        {
            get { return DocUpload.UseAutomaticNaming; }
        }

        /// <summary>
        /// The description an upload into this folder gets automatically.
        /// </summary>
        public string AutoDescription
        {
            get { return "Attached to " + Name; }
        }

        #endregion

        protected override object GetIdValue()
        {
            return Id;
        }

        #endregion

        #region Traverse

        public BrowserInfo Traverse(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return this;
            }
            return Traverse(path.Split('/', '\\'));
        }

        /// <summary>
        /// Walks down by name (ignoring case) after skipping the tree's top-level names, and stops
        /// at the deepest node found.
        /// </summary>
        public BrowserInfo Traverse(string[] path)
        {
            BrowserInfo node = this;
            for (int i = FirstLevelDepth; i < path.Length; i++)
            {
                if (path[i].Length == 0)
                {
                    continue;
                }
                BrowserInfo next = null;
                foreach (BrowserInfo child in node._children)
                {
                    if (string.Equals(child.Name, path[i], StringComparison.OrdinalIgnoreCase))
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    break;
                }
                node = next;
            }
            return node;
        }

        #endregion

        #region Factory Methods

        public static BrowserInfo Get()
        {
            return DataPortal.Fetch<BrowserInfo>(null);
        }

        #endregion

        #region Data Access

        /// <summary>
        /// The inbox tree is the first node of the vault's tree marked as inbox, with its
        /// children.
        /// </summary>
        protected override void DataPortal_Fetch(object criteria)
        {
            BrowserInfoReply root = Proxy.GetBrowserInfo();
            if (IsInboxOnly)
            {
                root = FindInbox(root) ?? root;
            }
            Load(root);
        }

        private static BrowserInfoReply FindInbox(BrowserInfoReply node)
        {
            if (node.Inbox)
            {
                return node;
            }
            if (node.Children != null)
            {
                foreach (BrowserInfoReply child in node.Children)
                {
                    BrowserInfoReply found = FindInbox(child);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
