/*
 * Fetches the roles the vault service returns and holds them as a read-only list of RoleInfo
 * objects.
 */
using System;
using Csla;
using PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable()]
    public class RoleInfoList : ReadOnlyListBase<RoleInfoList, RoleInfo>
    {
        private RoleInfoList ( )
        {
        }

        public static RoleInfoList GetMyReadOnlyList ()
        {
            return DataPortal.Fetch<RoleInfoList>(new CriteriaWrapper<RoleInfoList>(null));
        }


        private void DataPortal_Fetch (CriteriaWrapper<RoleInfoList> criteria)
        {
			try
			{
				// The list is unlocked and its change events silenced while it is filled; the
				// finally block restores both even if the service call fails.
				this.RaiseListChangedEvents = false;
				this.IsReadOnly = false;
				// AppContextId is left unset here, unlike RoleInfo.Get, which sets it to one id.
				RoleInfosRequest request = new RoleInfosRequest();

				RoleInfosReply reply = Proxy.GetRoleInfo(request);
				foreach (RoleInfoReply item in reply.Items)
				{
					this.Add(new RoleInfo(item));
				}
			}
			finally
			{
				this.RaiseListChangedEvents = true;
				this.IsReadOnly = true;
			}
        }

        private static IVaultApplicationClient Proxy { get { return PelvaVio.ServiceManager.Instance.Get<IVaultApplicationClient>(); } }
    }
}
