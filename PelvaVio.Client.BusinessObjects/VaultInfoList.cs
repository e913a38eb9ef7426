/*
 * A read-only list of vaults. The two factories differ only in the VaultAccess string they send,
 * "Admin" or "Any". The criteria are wrapped and passed to DataPortal.Fetch, which runs the
 * private DataPortal_Fetch. That method sends a VaultsRequest through the vault client and adds
 * one VaultInfo per reply item.
 */
using System;
using System.Xml.Serialization;

using Csla;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
  [Serializable()]
  public class VaultInfoList : ReadOnlyListBase<VaultInfoList, VaultInfo>
  {
    private VaultInfoList()
    {
    }

    public static VaultInfoList GetAdminReadOnlyList()
    {
      VaultRequestCriteria criteria = new VaultRequestCriteria();
      criteria.VaultAccess = "Admin";
      return DataPortal.Fetch<VaultInfoList>(new CriteriaWrapper<VaultInfoList>(criteria));
    }

    public static VaultInfoList GetUserReadOnlyList()
    {
      VaultRequestCriteria criteria = new VaultRequestCriteria();
      criteria.VaultAccess = "Any";
      return DataPortal.Fetch<VaultInfoList>(new CriteriaWrapper<VaultInfoList>(criteria));
    }

    private void DataPortal_Fetch(CriteriaWrapper<VaultInfoList> criteria)
    {
      try
      {
        // The list is normally read-only. It is unlocked here, and change events are paused, so it
        // can be filled without raising one event per item.
        this.RaiseListChangedEvents = false;
        this.IsReadOnly = false;

        VaultsRequest request = new VaultsRequest(criteria.Criteria as VaultRequestCriteria);
        VaultsReply reply = Proxy.GetVaults(request);

        foreach (VaultReply item in reply.Items)
          this.Add(new VaultInfo(item));
      }
      finally
      {
        // Restored in finally, so the list is locked again and events resume even when the request
        // or the loop throws.
        this.RaiseListChangedEvents = true;
        this.IsReadOnly = true;
      }
    }

    /// <summary>
    /// Looked up from the service manager on each access, not cached.
    /// </summary>
    private static IVaultApplicationClient Proxy
    {
      get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
    }
  }
}
