namespace PelvaVio.Client.Misc.UI.Panels
{
    using System;
    using System.Threading;
    using PelvaVio.Client.BusinessObjects;
    using PelvaVio.Client.Common.Interfaces;
    using PelvaVio.Core.EventBroker;
    using PelvaVio.Core.Services;
    using Resources = PelvaVio.Client.Misc.UI.Resources;

    /// <summary>
    /// Implements the Lacerte - ProSeries options.
    /// </summary>
    public class PluginExtensionsOptionsSection : IOptionsDlgItem, IDisposable
    {
        /// <summary>
        /// Indicates whether the options have changed.
        /// </summary>
        private bool _changed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginExtensionsOptionsSection"/> class.
        /// </summary>
        private PluginExtensionsOptionsSection()
        {
            // The instance starts unchanged, so Dispose raises no signal unless CommitChanges
            // finds a difference.
            this._changed = false;
        }

        #region nested classes

        /// <summary>
        /// Nested class that implements the event broker subscription for the options.
        /// </summary>
        [ServiceImplementation(ServiceLocation.Default, ServiceConfiguration.Singleton, typeof(PluginExtensionsSectionSubScription))]
        private class PluginExtensionsSectionSubScription
        {
            /// <summary>
            /// Prevents a default instance of the <see cref="PluginExtensionsSectionSubScription" /> class from being created.
            /// </summary>
            private PluginExtensionsSectionSubScription()
            {
                // subscribe to the OptionsRequest event.
                ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            }

            /// <summary>
            /// Called by event broker (through introspection) when the OptionsDlgItemRequest event is sent out.
            /// In this implementation we add a new Options tab item.
            /// </summary>
            /// <param name="sender">sender of the event.</param>
            /// <param name="args">event arguments.</param>
            [EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
            public void OnRequest(object sender, OptionsDlgItemRequestEventArgs args)
            {
                // Add the tab the the options tabs that are queried by the event params.
                args.Add(new PluginExtensionsOptionsSection());
            }
        }

        #endregion

        /// <summary>
        /// Gets the sort order of the tab that gets added to the Options pages. Default implementations
        /// should place themselves before or after the standard sections with this property.
        /// </summary>
        public Int32 TabOrder
        {
            get
            {
                // Tabs are sorted by this value; 6000 is compared against the orders of the other
                // sections' tabs.
                return 6000;
            }
        }

        /// <summary>
        /// Gets the localized text of the tab page when adding our options item to the options dialog.
        /// </summary>
        public String TabName
        {
            get
            {
                return Resources.TabExtensions;
            }
        }

        /// <summary>
        /// Gets section's order of appearance inside options tab once our options are created inside it.
        /// For simplicity we make our section the second section inside tab - right after main options.
        /// </summary>
        public Int32 SectionOrder
        {
            get
            {
                // Sections sharing a tab are ordered by this value within it.
                return 1;
            }
        }

        /// <summary>
        /// Gets the section's name and it also gets displayed.
        /// </summary>
        public String SectionName
        {
            get
            {
                return Resources.SecProductExtensions;
            }
        }

        /// <summary>
        /// Method to create our options tab GUI.
        /// </summary>
        /// <param name="config">instance to the Options instance where the option values are
        /// stored in - in this case we are accessing (getting values out of)
        /// the EnableLacerte and EnableProSeries properties.</param>
        /// <returns>The PluginExtensions user control.</returns>
        public System.Windows.Forms.Control Construct(OptionsConfig config)
        {
            // A fresh control is built on each call, so the values it shows come only from the
            // config passed in.
            PluginExtensions frm = new PluginExtensions();

            // CheckState is copied as is, so an indeterminate state in the config is shown and
            // later saved back without change.
            frm.EnableLacerte.CheckState = config.EnableLacerte;
            frm.EnableProSeries.CheckState = config.EnableProSeries;

            return frm;
        }

        /// <summary>
        /// Save the new option values. Be sure to respect the fact that canceling the operation
        /// should also not affect our section since we have not changed any behavior at runtime.
        /// </summary>
        /// <param name="config">config instance where we store values in.</param>
        /// <param name="options">options tab control.</param>
        public void CommitChanges(OptionsConfig config, System.Windows.Forms.Control options)
        {
            PluginExtensions frm = options as PluginExtensions;

            // Any control that is not a PluginExtensions is ignored, leaving both the config and
            // the flag untouched.
            if (null != frm)
            {
                // track whether anything changed since CommitChanges also gets called when "Cancel" is pressed.
                this._changed |= frm.EnableLacerte.CheckState != config.EnableLacerte;
                // The flag is OR-ed, never cleared, so once any commit sees a difference it stays
                // true for the life of this instance, even if a later commit restores the old
                // values.
                this._changed |= frm.EnableProSeries.CheckState != config.EnableProSeries;

                // copy new values into the config repository.
                config.EnableLacerte = frm.EnableLacerte.CheckState;
                // Values are written even when unchanged, so writing them back is harmless when
                // nothing was edited.
                config.EnableProSeries = frm.EnableProSeries.CheckState;
            }
        }

        /// <summary>
        /// Dispose our user control - also send out an event to notify of option changes.
        /// </summary>
        public void Dispose()
        {
            // only send out the event to check for an update when the user clicked ok
            if (this._changed)
            {
                // A named wait handle is shared across processes, so a separate process waiting on
                // this name is woken; auto-reset releases one waiter and then resets. Disposing
                // only closes this handle, and the signal stays set until a waiter consumes it.
                using (var eh = new EventWaitHandle(false, EventResetMode.AutoReset, @"PelvaVio.Client.Importer.OptionsChanged"))
                {
                    eh.Set();
                }
            }
        }
    }
}
