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
	/// Options dialog section for the file router settings.
	/// </summary>
	public class FileRouterOptionsSection : IOptionsDlgItem
	{
		/// <summary>
		/// Private so that only the nested subscriber creates instances, one per options dialog
		/// request.
		/// </summary>
		private FileRouterOptionsSection()
		{
		}

		#region IOptionsDlgItem Interface
		
		public int TabOrder { get { return 5000; } }

		public string TabName { get { return Resources.TabMisc; } }

		public int SectionOrder { get { return 2; } }
		
		public string SectionName { get { return "Upload To BelnoRen"; } }

		/// <summary>
		/// Returns a new FileRouterOptions control bound to the given config each time it is
		/// called.
		/// </summary>
		public Control Construct(OptionsConfig config)
		{
			return new FileRouterOptions(config);
		}

		/// <summary>
		/// Nothing is copied back here, so any saving of these settings is left to the
		/// FileRouterOptions control.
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

		#region Subscription class --
		/// <summary>
		/// This class is a light-weight subscriber that is always spawned and is responsible for detecting events
		/// that should cause one of this type of panel to load up or be affected.
		/// </summary>
		[ServiceImplementation(ServiceLocation.OutOfProcess, ServiceConfiguration.Singleton, typeof(FileRouterOptionsSectionSubScription))]
		private class FileRouterOptionsSectionSubScription
		{
			/// <summary>
			/// Private constructor; the service attribute lets the service manager create this as a
			/// singleton.
			/// </summary>
			private FileRouterOptionsSectionSubScription()
			{
				// Registers with the event broker here, so the handler below only receives
				// requests after this instance is built.
				ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			}

			[EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
			public void OnRequest(object sender, OptionsDlgItemRequestEventArgs args)
			{
				// Bind request to new instance of the panel.
				args.Add(new FileRouterOptionsSection());
			}
		}
		#endregion

	}
}
