/*
 * Supplies the single section of the Advanced options tab. A nested singleton service registers
 * with the event broker and answers each OptionsDlgItemRequest by adding a fresh section. The
 * options dialog then calls Construct to get a new AdvancedOptionsPanel, and on accept it calls
 * CommitChanges, which writes nothing into the config.
 */
using System;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Misc.UI.Panels
{
    public class AdvancedOptionsSection : IOptionsDlgItem
    {
        /// <summary>
        /// Private, so instances are created only by the nested subscription class.
        /// </summary>
        private AdvancedOptionsSection() 
        { }

        #region IOptionsDlgItem Members

        public int TabOrder { get { return 6100; } }
        public string TabName { get { return "Advanced"; } }
        public int SectionOrder { get { return 1; } }
        public string SectionName { get { return "Advanced User Options"; } }

        private readonly static ILog Logger = LogManager.GetLogger();
        private PelvaVio.Client.BusinessObjects.OptionsConfig _config;
        private AdvancedOptionsPanel _opts = new AdvancedOptionsPanel();

        /// <summary>
        /// Stores the config and then delegates; the panel returned is built without reading config
        /// or useDefaults.
        /// </summary>
        public Control Construct(OptionsConfig config)
        {
            _config = config;
            return Construct(config, false);
        }

        /// <summary>
        /// Each call builds a new panel, separate from the _opts field.
        /// </summary>
        public Control Construct(OptionsConfig config, bool useDefaults)
        {
            return new AdvancedOptionsPanel();
        }

        public void CommitChanges(OptionsConfig config, Control options)
        {
        }

        #endregion

        #region SubscriptionClass
        /// <summary>
        /// Declared as a singleton service. Its private constructor registers the instance with the
        /// event broker as both publisher and subscriber.
        /// </summary>
        [ServiceImplementation(ServiceLocation.Unknown, 
            ServiceConfiguration.Singleton, typeof(AdvancedOptionsSectionSubScription))]
        private class AdvancedOptionsSectionSubScription
        {
            private AdvancedOptionsSectionSubScription()
            {
                ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
                ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            }

            #region ServerEvent handlers
            [EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
            public void OnRequest(object sender, OptionsDlgItemRequestEventArgs args)
            {
                // Adds a new section per request, so each dialog gets its own item instance.
                args.Add(new AdvancedOptionsSection());             
            }
            #endregion
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {

        }
        #endregion
    }
}
