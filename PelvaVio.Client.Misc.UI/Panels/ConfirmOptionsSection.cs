/*
 * Adds a Misc-tab section to the options dialog. A client singleton subscriber listens for the
 * options-item request event and adds a new section object to each request. The dialog then calls
 * Construct on that section to build a ConfirmOptions control from the options config it passes
 * in. The fixed tab and section orders place the section among the other items.
 */
using System;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Options item for the Misc tab; all editing happens in the ConfirmOptions control, and
    /// CommitChanges does nothing.
    /// </summary>
    public class ConfirmOptionsSection : IOptionsDlgItem
    {
        /// <summary>
        /// The private constructor lets only the nested subscriber create sections.
        /// </summary>
        private ConfirmOptionsSection() { }

        #region IOptionsDlgItem Members

        public int TabOrder { get { return 5000; } }
        public string TabName { get { return Resources.TabMisc; } }
        public int SectionOrder { get { return 1; } }
        public string SectionName { get { return Resources.SecMisc; } }

        public Control Construct(OptionsConfig config)
        {
            // A new control is built on each call, and the config is passed straight through.
            return new ConfirmOptions(config);
        }

        public void CommitChanges(OptionsConfig config, Control options)
        {
        }

        #endregion

        #region Subscription Class
        /// <summary>
        /// Adds a fresh section for every options item request after it subscribes in its
        /// constructor.
        /// </summary>
        [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Singleton, typeof(ConfirmOptionsSectionSubScription))]
        private class ConfirmOptionsSectionSubScription
        {
            private ConfirmOptionsSectionSubScription()
            {
                // The subscriber registers here, so requests raised before the singleton exists
                // get no section.
                ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            }

            [EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
            public void OnRequest(object sender, Client.Common.Interfaces.OptionsDlgItemRequestEventArgs args)
            {
                args.Add(new ConfirmOptionsSection());
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// The section holds nothing to release, and it does not keep the control that Construct
        /// returns.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion
    }
}
