using System;

using BelnoRen;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.Integration.BusinessObjects
{
  /// <summary>
  /// The vault side of one QuickBooks company, fetched with the caller's sign-in token: the
  /// company's application context (looked up by the association id the company file holds) and
  /// the folders associated with it by type ("Invoice", "Bill", "Item", "PelvaVio-Inbox", ...).
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class AccessContext
  {
    /// <summary>
    /// The application type under which QuickBooks companies are linked to the vault.
    /// </summary>
    private const string QuickBooksType = "QuickBooks";

    private AppContextInfo _appContextInfo;

    /// <summary>
    /// Fetches the company's context at once; an association the server does not know throws
    /// ObjectNotFound.
    /// </summary>
    public AccessContext(string associationId, AuthenticationToken token)
    {
      AppContextRequestCriteria criteria = new AppContextRequestCriteria();
      criteria.Type = QuickBooksType;
      criteria.LookupId = associationId;

      AppContextsReply reply = new AuthenticatedClientProxy(token).GetAppContexts(new AppContextsRequest(criteria));

      // Only the first match is used.
      if (reply.Items == null || reply.Items.Length == 0)
      {
        throw new ObjectNotFound();
      }
      _appContextInfo = new AppContextInfo(reply.Items[0]);
    }

    public AppContextInfo AppContextInfo
    {
      get { return _appContextInfo; }
    }

    /// <summary>
    /// Finds the folder associated with the given type; false when there is none.
    /// </summary>
    public bool TryGetAssociationFolder(string type, out string id)
    {
      return _appContextInfo.TryGetAssociation(type, out id);
    }
  }
}
