/*
 * Reports whether the signed-in user has at least one account that can receive this kind of
 * import. The answer is recomputed from a fresh account query on every read.
 */
using System;
using System.Linq;
using PelvaVio.Client.DataModel;
using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Import.Implementation {
    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Instance | ServiceConfiguration.Singleton, typeof(ILacerteProseriesTypes))]
    internal class LacerteProseriesTypes : ILacerteProseriesTypes {
        public bool HasValidTargets {
            get {
                var cn = new RestConnection(ServiceManager.Get<IHttpRestService>());
                // An account counts only if it has the accounting package, allows creating
                // entities and has the integration feature enabled.
                return cn.PathRoot.GetAccounts(true).Where(a => a.IsFeatureAccountingPackage && a.CanCreateEntities && a.IsFeatureLacerteProseriesIntegration).Count() > 0;
            }
        }
    }
}
