/*
 * Adds a scanner settings section to an options dialog. A nested singleton service registers with
 * the event broker when it is built, and it adds a new section instance on each options-item
 * request event. The section gives a fixed tab and section order, builds a ScanOptions control
 * when asked, and on commit casts that control back to ScanOptions to save its settings.
 */
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.BusinessObjects;
using System.Windows.Forms;

namespace PelvaVio.Client.Scanner.UI.Options
{
    class ScanOptionsSection : IOptionsDlgItem
    {

        #region SubScription Class

        [ServiceImplementation(ServiceLocation.InProcess, ServiceConfiguration.Singleton, typeof(ScanOptionsSectionSubScription))]
        private class ScanOptionsSectionSubScription
        {
            private ScanOptionsSectionSubScription()
            {
                // Registering in the constructor means events arrive only after the service
                // manager has created this singleton.
                ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            }

            [EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
            public void OnRequest(object sender, OptionsDlgItemRequestEventArgs args)
            {
                args.Add(new ScanOptionsSection());
            }
        }

        #endregion

        #region IOptionsDlgExtention Members

        private ScanOptionsSection() { }

        public int TabOrder
        {
            get { return 10; }
        }

        public string TabName
        {
            get { return Resources.TabScannerSettings; }
        }

        public int SectionOrder
        {
            get { return 1; }
        }

        public string SectionName
        {
            get { return Resources.TabScannerSection; }
        }

        public Control Construct(OptionsConfig config)
        {
            return new ScanOptions();
        }

        /// <summary>
        /// The options control must be the one Construct returned, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void CommitChanges(OptionsConfig config, Control options)
        {
            ((ScanOptions)options).SaveSettings();
        }

        /// <summary>
        /// Nothing to release, because the section holds no state.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
