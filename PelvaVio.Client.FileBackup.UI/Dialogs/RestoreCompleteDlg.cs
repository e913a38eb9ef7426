/*
 * Shows how one restore ended by filling the placeholders in the designer texts with the status
 * word, the item type, the item name and the backup time.
 */
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.FileBackup.UI.Dialogs
{
	public partial class RestoreCompleteDlg : PelvaVio.Client.Common.UI.Dialogs.DialogBox
	{
        public RestoreCompleteDlg(IBackupItem item, IBackupImage image, CompleteStatus success)
            : base(success == CompleteStatus.Success ? PelvaVio.Client.Common.UI.Dialogs.DialogHeaderStyle.None : PelvaVio.Client.Common.UI.Dialogs.DialogHeaderStyle.Error,
            PelvaVio.Client.Common.UI.Dialogs.DialogFooterStyle.Close)
		{
			InitializeComponent();
			TitleText = Resources.RestoreFailedTitle;
			string successString = string.Empty;
			try
			{
				// Success, Error and Cancelled map to resource strings. Any other status, or an
				// exception from the lookup (swallowed by the empty catch), leaves the word empty.
				successString = success == CompleteStatus.Success ? Resources.Success : (success == CompleteStatus.Error ? Resources.Failure : (success == CompleteStatus.Cancelled ? Resources.Cancelled : string.Empty));
			}
			catch { }
			Text = string.Format(Text, successString);
			_headerLbl.Text = string.Format(_headerLbl.Text, item.ItemType, successString);
			_nameLbl.Text = string.Format(_nameLbl.Text, item.ItemType);
			_name.Text = item.ItemName;
            // Format "g" gives the current culture's short date followed by its short time.
            _backup.Text = image.BackupTime.ToString("g");
		}
	}
}
