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
