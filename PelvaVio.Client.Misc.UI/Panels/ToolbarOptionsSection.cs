using System;
using System.Windows.Forms;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Misc.UI.Panels
{
	/// <summary>
	/// Options dialog section for the toolbar settings.
	/// </summary>
	public class ToolbarOptionsSection : IOptionsDlgItem
	{
		private ToolbarOptionsSection()
		{
		}


		#region Subscription class 
		/// <summary>
		/// Like the file router subscriber, a service that the program's profile loads; it adds a
		/// toolbar section to each options dialog request.
		/// </summary>
		[ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Singleton, typeof(ToolbarOptionsSectionSubScription))]
		private class ToolbarOptionsSectionSubScription
		{
			private ToolbarOptionsSectionSubScription()
			{
				ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			}

			[EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
			public void OnRequest(object sender, OptionsDlgItemRequestEventArgs args)
			{
				// Bind request to new instance of the panel.
				args.Add(new ToolbarOptionsSection());
			}
		}
		#endregion

		#region IOptionsDlgItem Interface
		
		/// <summary>
		/// A low tab order paired with a high section order.
		/// </summary>
		public int TabOrder { get { return 1; } }

		public string TabName { get { return Resources.TabPreferences; }}

		public int SectionOrder { get { return 1000; } }
		
		public string SectionName { get { return Resources.SecToolbar; } }

		public Control Construct(OptionsConfig config)
		{
			return new ToolbarOptions(config);
		}

		/// <summary>
		/// Nothing is copied back here, so any saving of these settings is left to the
		/// ToolbarOptions control.
		/// </summary>
		public void CommitChanges(OptionsConfig config, Control options)
		{
			//intentionally blank
		}
		#endregion

		#region IDisposable Interface
		public void Dispose()
		{
		}
		#endregion
	}
}
