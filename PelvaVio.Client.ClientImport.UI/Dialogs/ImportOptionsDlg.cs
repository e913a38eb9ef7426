/*
 * Shows an import definition's options in an OK/Cancel dialog with an ImportOptionsPanel filling
 * the body. The two-argument constructor runs the parameterless one first, which lays out the
 * form, then sets the header and adds the panel with the accept button. CanSaveChanges and
 * SaveChanges pass straight to the panel, so they need the two-argument constructor; otherwise the
 * panel field is null.
 */
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.ClientImport.UI.Panels;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
    public class ImportOptionsDlg : DialogBox
    {
        private readonly ImportOptionsPanel _optionsPanel;
        private System.ComponentModel.IContainer components;

        public ImportOptionsDlg()
            : base(DialogHeaderStyle.Default, DialogFooterStyle.OkCancel)
        {
            InitializeComponent();
        }


        public ImportOptionsDlg(PerformImport import, ImportDefinition definition)
            : this()
        {
            HeaderImage = ClientArtwork.bacth_process_48;
            // Text already holds the caption set in InitializeComponent, because this() ran first.
            TitleText = Text;

            DialogBody.Controls.Add(_optionsPanel = new ImportOptionsPanel(import, (Button)AcceptButton, definition) {Dock = DockStyle.Fill});
        }

        public bool CanSaveChanges()
        {
            return _optionsPanel.CanSaveChanges();
        }


        public ImportDefinition SaveChanges()
        {
            return _optionsPanel.SaveChanges();
        }

        /// <summary>
        /// These empty overrides skip the base class's own size and aspect adjustments.
        /// </summary>
        protected override void RecalcMinSize() {}
        protected override void AdjustTo4x3Aspect() {}

        protected override bool PerformValidationOnEdit { get { return false; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            DialogBody.Size = new Size(729, 322);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(729, 422);
            Name = "ImportOptionsDlg";
            Text = "Import Options - BelnoRen";
            ResumeLayout(false);
        }
    }
}
