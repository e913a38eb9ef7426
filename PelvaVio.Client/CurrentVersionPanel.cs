/*
 * Shows the running version and the release date of its matching update record, and hides the date
 * when no record is found.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio
{
	public partial class CurrentVersionPanel : UserControl
	{
		public CurrentVersionPanel()
		{
			InitializeComponent();

			CurrentVersion version = new CurrentVersion();
			updateVersionLabel.Text = version.Version;
			// This text is overwritten or hidden by the branch below.
			updateTimeLabel.Text = DateTime.Now.ToLongDateString();

			Update updateInfo = null;

			if (PelvaVio.Client.BusinessObjects.Update.TryGet(version, out updateInfo))
			{
				updateTimeLabel.Text = updateInfo.ReleaseDate.ToLongDateString();
			}
			else
			{
				updateTimeLabel.Visible = false;
			}
		}
	}
}
