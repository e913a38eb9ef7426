using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.DocManager.UI.Panels
{
    partial class MoveDocumentPanel : UserControl
    {
        private readonly string _autoName;
        private readonly string _autoDesc;

        public MoveDocumentPanel()
        {
            InitializeComponent();

            _autoName = _autoDesc = string.Empty;
            _docName.SetMaxLen(128);
            _docDesc.SetMaxLen(512);
        }

        public MoveDocumentPanel(MoveDocument document)
            : this()
        {
            // Clears the designer's placeholder text until a document is selected.
            _docDate.Value = string.Empty;

            _autoName = document.Name;
            _autoDesc = document.Description;

            _docName.DataBindings.Add(new Binding("Value", document, "Name", true));
            _docDesc.DataBindings.Add(new Binding("Value", document, "Description", true));

            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// True when the folder has subfolders or can hold files.
        /// </summary>
        static bool NoReadOnlyLeaf(BrowserInfo bi)
        {
            return bi.HasFolders || bi.CanContainFiles;
        }

        private static bool CanDeleteDocument(BrowserInfo bi, DocInfoInfo doc)
        {
            return doc.CanDelete;
        }

        public void SetSelectedDocument(BrowserInfo folder, DocInfoInfo document)
        {
            if (document == null)
                _docName.Enabled = _docDesc.Enabled = _docDate.Enabled = false;
            else
            {
                string name = document.Name;
                string desc = document.Description;

                if (folder != null)
                {
                    // A name matching the folder's auto name is replaced by the MoveDocument's
                    // original name, or by an empty string if the parameterless constructor was
                    // used.
                    if (name == folder.AutoName)
                        name = _autoName;
                    if (desc == folder.AutoDescription)
                        desc = _autoDesc;
                }

                _docName.Value = name;
                _docDesc.Value = desc;
                // The "g" format gives the short date and short time in the current culture.
                _docDate.Value = document.CreatedOn.ToString("g");

                _docName.Enabled = _docDesc.Enabled = _docDate.Enabled = true;
            }
        }

        public string DocumentName
        {
            get { return _docName.Value; }
        }

        public string DocumentDescription
        {
            get { return _docDesc.Value; }
        }
    }
}
