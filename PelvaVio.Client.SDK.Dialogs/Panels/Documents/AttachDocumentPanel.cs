/*
 * Shows an editable name and description for an attachment, bound two-way to a DocumentBinding
 * seeded from a document list's auto name and auto description. SelectItem enables the fields only
 * when the chosen list can attach, and replaces the description with that list's auto text unless
 * the user has changed it.
 */
using PelvaVio.Client.SDK.Dialogs.Objects;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Documents
{
  using Interop.PelvaVio.Client.SDK;
    using System.Windows.Forms;

  internal partial class AttachDocumentPanel : UserControl
    {
        private readonly DocumentBinding _data;
        /// <summary>
        /// Last description filled in automatically, used to tell auto text from user edits.
        /// </summary>
        private string _lastAutoDesc;

        public AttachDocumentPanel()
        {
            this._lastAutoDesc = string.Empty;
            this.InitializeComponent();
            // Caps the name at 128 and the description at 512 characters.
            this._docName.SetMaxLen(0x80);
            this._docDesc.SetMaxLen(0x200);
        }
        public AttachDocumentPanel(IContextDocumentList folder) : this()
        {
            this._lastAutoDesc = folder.AutoDescription;
            this._data = new DocumentBinding(folder.AutoName, folder.AutoDescription);
            this._docName.DataBindings.Add(new Binding("Value", this._data, "Name", true));
            this._docDesc.DataBindings.Add(new Binding("Value", this._data, "Description", true));
            base.Dock = DockStyle.Bottom;
        }

        public void SelectItem(IContextDocumentList data)
        {
            if ((data == null) || !data.CanAttach)
            {
                this._docName.Enabled = this._docDesc.Enabled = false;
            }
            else
            {
                // An unchanged auto description follows the newly selected list, while a typed
                // description is kept.
                if (this._data.Description == this._lastAutoDesc)
                {
                    this._data.Description = this._lastAutoDesc = data.AutoDescription;
                }
                this._docName.Enabled = this._docDesc.Enabled = true;
            }
        }
  }
}
