/*
 * Routes auto-text requests to the handler registered through RegisterFactory for the context's
 * ApplicationType. When no handler is registered for that type, it falls back to a default
 * collection or an empty display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.ContextManagement.Implementation {    
    [ServiceImplementationAttribute(ServiceLocation.Local, ServiceConfiguration.Single, typeof(IAutoTextFactory))]
    public class AutoTextFactory : IAutoTextFactory {
        public StandardVariableCollection CreateCollection(IApplicationContext ctx, ItemObjectIdentifier obj) {

            IAutoTextApplication project = null;

            if (_apps.TryGetValue(ctx.ApplicationType, out project)) {
                return project.CreateCollection(ctx, obj);
            }

            // An unregistered application type gets a default collection built only from the
            // object type.
            return new DefaultStandardVariableCollection(obj.ObjectType);
        }

        /// <summary>
        /// Keyed by application type. RegisterFactory uses Add, so registering the same type twice
        /// throws ArgumentException.
        /// </summary>
        private Dictionary<string, IAutoTextApplication> _apps = new Dictionary<string, IAutoTextApplication>();

        public void RegisterFactory(string applicationType, IAutoTextApplication app) {
            _apps.Add(applicationType, app);
        }


        public string GetDisplayName(IApplicationContext ctx, ItemObjectType type) {

            IAutoTextApplication project = null;

            if (_apps.TryGetValue(ctx.ApplicationType, out project)) {
                return project.GetDisplayName(type);
            }

            return String.Empty;
        }
    }
}
