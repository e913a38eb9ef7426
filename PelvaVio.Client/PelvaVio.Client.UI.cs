/*
 * Stores a reminder interval in the fetched options configuration and saves it, and builds the
 * update form for the check-for-updates task. The per-process singleton UI manager ties that
 * factory to the check-for-updates task and an event address.
 */
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Services;

namespace PelvaVio
{
	public class RemindMeInDays
	{
		private int _days;

		public RemindMeInDays( int days )
		{
			_days = days;
		}

		public void Execute( Core.Threading.Interfaces.IStatusComplete status )
		{
			OptionsConfig config = OptionsConfig.Fetch();

			config.RemindMeInDays = _days;

			// The new interval persists only once Save runs.
			config.Save();
		}
	}

	public static class CheckForUpdatesDlg
	{
		public static Form CreateDialog( IUITaskContext context )
		{
			// Only a CheckForUpdatesContext can mark the update as automatic. Any other context,
			// including null, gives false because "is" fails on null.
			bool updateContext = ( context is CheckForUpdatesContext ) && ( ( CheckForUpdatesContext )context ).AutomaticUpdate;

			return new UpdateForm( updateContext );
		}

		[Singleton( ServiceLocation.Client, ServiceConfiguration.PerProcess )]
		internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<IUITaskContext>
		{
			public UIManager()
				:
				base( CommonTasks.CheckForUpdates,
					  new DialogContext( CreateDialog ),
					  "event://CheckForUpdates/UpdateContext" )
			{
			}
		}
	}
}
