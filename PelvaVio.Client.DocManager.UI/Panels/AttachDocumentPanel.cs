/*
 * Lets the user set the name and description of a DocUpload through two fields bound to its Name
 * and Description properties, and enables those fields only while the selected browser item allows
 * creating files.
 */
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.DocManager.UI.Panels
{
    partial class AttachDocumentPanel : UserControl
    {
        private readonly DocUpload _document;

        public AttachDocumentPanel()
        {
            InitializeComponent();

            _docName.SetMaxLen(128);
            _docDesc.SetMaxLen(512);
        }

        public AttachDocumentPanel(DocUpload document)
            : this()
        {
            _document = document;

            _docName.DataBindings.Add(new Binding("Value", document, "Name", true));
            _docDesc.DataBindings.Add(new Binding("Value", document, "Description", true));
            Dock = DockStyle.Bottom;
        }

        public void SelectItem(BrowserInfo data)
        {
            // A null selection is treated like one that cannot create files, so both fields are
            // disabled.
            if (data == null || !data.CanCreateFiles)
                _docDesc.Enabled = _docName.Enabled = false;
            else
                _docDesc.Enabled = _docName.Enabled = true;
        }
    }
}
