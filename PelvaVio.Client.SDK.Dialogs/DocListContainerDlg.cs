using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Panels.Documents;

namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    /// Base of the dialogs that show a list of documents: the list panel (which the dialog places
    /// in its body) and the title/list it shows. F5 reads the list again.
    /// </summary>
    public class DocListContainerDlg : DialogBox
    {
        private readonly DocumentsPanel _listPanel;

        public DocListContainerDlg(DialogFooterStyle footerStyle)
            : base(DialogHeaderStyle.Default, footerStyle)
        {
            _listPanel = new DocumentsPanel();
            _listPanel.Name = "_listPanel";
            _listPanel.Dock = DockStyle.Fill;
            DialogBody.Size = new System.Drawing.Size(520, 360);
        }

        /// <summary>
        /// The panel listing the documents.
        /// </summary>
        protected DocumentsPanel ListPanel
        {
            get { return _listPanel; }
        }

        /// <summary>
        /// Shows <paramref name="documents"/> under the title and subtitle given.
        /// </summary>
        protected void SetContext(string title, string subTitle, IContextDocumentList documents)
        {
            TitleText = title;
            SubTitleText = string.IsNullOrEmpty(subTitle) ? string.Empty : subTitle;
            _listPanel.SetContext(documents);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                _listPanel.RefreshContents();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
