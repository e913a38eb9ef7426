/*
 * Module keeps the current module name in a local context item and seeds it from the
 * configuration's "Service" app property the first time it is read.
 */
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.LocalContext;


namespace PelvaVio.Shared.FeatureTracking
{
    public class SetModule
    {
        static ILog Logger = LogManager.GetLogger();

        static ILocalContext _localContext = new LocalContext();

        public static string Module
        {
            get
            {
                // Any null item, including one written by the setter, is seeded again from
                // configuration on the next read.
                if (_localContext.GetContextItem(nameof(Module)) == null)
                    _localContext.SetContextItem(nameof(Module),
                        ServiceManager.Instance.Get<
                            PelvaVio.Core.Configuration.IConfigurationManagerEx>().
                                GetAppProperty("Service"));
                return _localContext.GetContextItem(nameof(Module)) as string;
            }
            set => _localContext.SetContextItem(nameof(Module), value);
        }
    }
}
