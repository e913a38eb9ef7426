using System;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.QuickbookReport.UI.Panels;
using PelvaVio.Core;

namespace PelvaVio.Client.QuickbookReport.UI.Dialogs
{
    /// <summary>
    /// The report options panel in the client's dialog base. OK checks the options with the panel's
    /// own ValidateInputs, writes the report of the open company to the chosen file and keeps the
    /// options for the next time; the dialog stays open when any of that fails.
    /// </summary>
    internal class QBReportDlg : DialogBox
    {
        private readonly QBReportPanel _panel;

        public QBReportDlg(QBReportTask context)
            : this(new QBReportPanel())
        {
        }

        private QBReportDlg(QBReportPanel panel)
            : base(DialogHeaderStyle.Icon, DialogFooterStyle.AcceptCancel, panel)
        {
            _panel = panel;
            Icon = ClientArtwork.ico_generic_16;
            HeaderImage = ClientArtwork.qb_learnmore_48;
            TitleText = Resource1.QBReportFormHeaderText;
        }

        protected override void OnOK(out bool cancel)
        {
            cancel = true;
            if (!_panel.ValidateInputs())
                return;

            IApplicationContextDetails company = QBReport.GetOpenCompany();
            if (company == null)
            {
                MessageBox.Show(Resource1.NoCompanyOpenError, Resource1.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                QBReport.Write(_panel, company);
                _panel.SaveViewState();
                cancel = false;
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(Resource1.UnableToCreateFileError(Path.GetFileName(_panel.ExploreToFilePath)), ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
