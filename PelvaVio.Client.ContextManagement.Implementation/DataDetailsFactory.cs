/*
 * Builds the details object for an item. It resolves the host context through the context manager,
 * reads the association folder for the item's object type, and chooses a new, existing or empty
 * details class from the resulting state. Refresh rebuilds from the application details and Id of
 * an existing object, so the returned class can change as the item's state does.
 */
using System;

using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.ContextManagement.Implementation {
    [ServiceImplementationAttribute(ServiceLocation.Local, ServiceConfiguration.Singleton, typeof(IItemDataDetailsFactory))]
    public class DataDetailsFactory : IItemDataDetailsFactory {
        IHostContext Context(IHaveUserContext ctx) {
            // The context manager's indexer creates and caches a host context if none is open for
            // this user context yet.
            return ServiceManager.Instance.Get<IContextManager>()[ctx.Context];
        }

        AccessContext AccessContext(IHaveUserContext ctx) {
            return Context(ctx).Access;
        }

        #region IItemDataDetails Factory
        public IItemDataDetails Refresh(IItemDataDetails details) {
            return Create(((IQBDataInfo)details).ApplicationDetails, ((IQBDataInfo)details).Id);
        }

        public IItemDataDetails Create(IApplicationContextDetails details, ItemObjectIdentifier id) {

            string folder = null;
            // The folder is read only while the host has a Current value; otherwise it stays null
            // and the state becomes None.
            if (Context(details).Current != null) {
                AccessContext(details).TryGetAssociationFolder(id.ObjectType, out folder);
            }

            IItemDataDetails result = null;

            RoleInfo roleInfo = AccessContext(details).RoleInfo;
            switch (GetState(folder, id, roleInfo)) {
                case DataState.Existing: {
                        result = new ExistingDataDetails(details, id, roleInfo);

                        break;
                    }
                case DataState.New: {
                        result = new NewDataDetails(details, folder, id, roleInfo);
                        break;
                    }
                case DataState.None: {
                        result = new NoneDataDetails(details);
                        break;
                    }
            }

            // A DataState value the switch does not handle leaves result null and ends in
            // InvalidOperationException.
            if (result == null) {
                throw new InvalidOperationException();
            }

            return result;
        }

        public DataState GetState(string folder, ItemObjectIdentifier id, PelvaVio.Client.BusinessObjects.RoleInfo roleInfo) {

            // Example: a role with User set and folder "F" returns id.State, so a New id yields
            // NewDataDetails; a null role, a role without User or an empty folder yields None.
            if (roleInfo == null || !roleInfo.User) {
                return DataState.None;
            }

            if (String.IsNullOrEmpty(folder)) {
                return DataState.None;
            }

            return id.State;
        }
        #endregion

    }
}
