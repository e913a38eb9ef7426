using System;
using Csla;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
  public class BrowserInbox : BrowserInfo
  {
    #region Constructors

    private BrowserInbox() : base() { }

    private BrowserInbox(BrowserInfo parent, BrowserInfoReply item) : base(parent, item) { }

    #endregion

    #region Child Factory Methods

    /// <summary>
    /// Each reply item becomes a BrowserInbox with this node as its parent, so every node built
    /// under an inbox root keeps the inbox-only overrides.
    /// </summary>
    protected override BrowserInfo CreateChild(BrowserInfoReply child)
    {
      return new BrowserInbox(this, child);
    }

    #endregion

    #region Properties

    /// <summary>
    /// The parent of the 'Inboxes' node.
    /// </summary>
    public override BrowserInfo InboxesRoot
    {
      get { return this.Root; }
    }

    /// <summary>
    /// The parent to the 'Folders' node, fetched anew.
    /// </summary>
    public override BrowserInfo FoldersRoot
    {
      // This calls the base class's static Get, not this class's overload, so it is a separate
      // fetch on every access.
      get { return BrowserInfo.Get(); }
    }

    #endregion

    #region Factory Methods

    public static BrowserInfo Get()
    {
      return Get((string)null);
    }

    public static BrowserInfo Get(string folderIdentity)
    {
      // The root is fetched before the path lookup, so a null or empty identity, or a failed
      // lookup, still returns the untraversed root.
      var result = DataPortal.Fetch<BrowserInbox>(null);

      string inboxPath, fullPath;
      if (!String.IsNullOrEmpty(folderIdentity) && TryGetInboxPaths(folderIdentity, out inboxPath, out fullPath))
      {
        // Only the inbox-only path is used for navigation; the full folder path is discarded here.
        return result.Traverse(inboxPath);
      }

      return result;
    }

    #endregion

    public override bool IsInboxOnly
    {
      get { return true; }
    }

    protected override int FirstLevelDepth
    {
      get { return 1; }
    }

    #region RelatedInboxInfoRequest Helper

    /// <summary>
    /// An unsuccessful reply or any exception thrown by the service lookup or the call gives false.
    /// </summary>
    protected static bool TryGetInboxPaths(string relatedfolderid, out string inboxPath, out string fullPath)
    {
      try
      {
        var request = new RelatedInboxInfoRequest(relatedfolderid);
        var reply = ((IVaultApplication)PelvaVio.ServiceManager.Instance.Get<IVaultApplicationClient>()).GetRelatedInbox(request);
        if (reply.Success)
        {
          inboxPath = reply.InboxOnlyPath;
          fullPath = reply.FullFolderPath;
          return true;
        }
      }
      catch
      {
        // ignore
      }

      // Both out parameters must be assigned on every return path, so both become null on failure.
      inboxPath = fullPath = null;
      return false;
    }

    #endregion
  }
}
