/*
 * Wraps the server's reply for one company's application context, giving its name and a lookup
 * from folder association type to folder id that is built on first use.
 */
using System;
using System.Collections.Generic;

using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.Integration.BusinessObjects
{
  /// <summary>
  /// A company's application context as the server returned it: its name and its folder
  /// associations by type.
  /// </summary>
  [Serializable()]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class AppContextInfo
  {
    private AppContextReply _reply;
    private Dictionary<string, string> _associations;

    internal AppContextInfo(AppContextReply reply)
    {
      _reply = reply;
    }

    public string Name
    {
      get { return _reply.Name; }
    }

    public bool TryGetAssociation(string type, out string id)
    {
      if (_associations == null)
      {
        _associations = new Dictionary<string, string>();
        // With no associations in the reply, the map stays empty and every lookup returns false.
        if (_reply.Associations != null)
        {
          foreach (FolderAssociation association in _reply.Associations)
          {
            // The indexer overwrites, so when two associations share a type, the later one's id is
            // kept.
            _associations[association.Type] = association.Id;
          }
        }
      }
      return _associations.TryGetValue(type, out id);
    }
  }
}
