/*
 * Adds a backup schedule section to the options dialog. A nested singleton registers with the
 * event broker and answers each options item request by adding a fresh section. Each section keeps
 * only the verified databases marked Available when it is built. Its panel edits those same
 * context objects, and committing sends every dirty one to the context manager.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Toolbar.UI.Panels
{
	public class BackupOptionsSection : IOptionsDlgItem
	{
		[ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Singleton, typeof(BackupOptionsSectionSubScription))]
		private class BackupOptionsSectionSubScription
		{
			private BackupOptionsSectionSubScription()
			{
				// The subscription starts once the service manager creates this singleton; there
				// is no unregister call.
				ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
			}

			[EventSubscription("event://PelvaVio/OptionsDlgItemRequest")]
			public void OnRequest(object sender, OptionsDlgItemRequestEventArgs args)
			{
				args.Add(new BackupOptionsSection());
			}
			
		}

		private IContextManager _context;
		private IApplicationContext[] _databases;

		private BackupOptionsSection()
		{
			_context = ServiceManager.Get<IContextManager>();
			List<IApplicationContext> matches = new List<IApplicationContext>();

			foreach (IApplicationContextBackup item in _context.GetVerifiedDatabases(true))
				if (item.Available)
					matches.Add(item.Context);

			_databases = matches.ToArray();
		}

		#region IOptionsDlgItem Members

		public int TabOrder
		{
			get { return 1000; }
		}
		public string TabName
		{
			get { return Resources.TabBackups; }
		}
		
		public int SectionOrder
		{
			get { return 1; }
		}
		public string SectionName
		{
			get { return Resources.SecBackupSchedule; }
		}
		public Control Construct(OptionsConfig config)
		{
			// The panel gets the same context instances this section holds, so its edits set the
			// IsDirty flags that CommitChanges checks.
			return new BackupOptions(_databases);
		}
		public void CommitChanges(OptionsConfig config, Control options)
		{
			// Changes are read from the shared contexts, not from the passed control, and only
			// contexts reporting IsDirty are sent for update.
			foreach (IApplicationContext data in _databases)
				if (data.IsDirty)
					_context.UpdateDatabase(data);
		}

		#endregion
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
