using PelvaVio.Client.SDK.Dialogs.Controls;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Documents
{
  using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

  partial class AttachDocumentPanel
    {
        private IContainer components = null;
        private NameValuePair _docDesc;
        private NameValuePair _docName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._docDesc = new NameValuePair();
            this._docName = new NameValuePair();
            HeaderLabel label = new HeaderLabel();
            base.SuspendLayout();
            label.Dock = DockStyle.Bottom;
            label.Font = new Font("Microsoft Sans Serif", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
            label.ForeColor = Color.FromArgb(0x33, 0x33, 0x99);
            label.Location = new Point(0, 2);
            label.MaximumSize = new Size(0x1869f, 0x18);
            label.MinimumSize = new Size(5, 0x18);
            label.Name = "fancyLabel2";
            label.Padding = new Padding(2);
            label.Size = new Size(0x1a2, 0x18);
            label.TabIndex = 4;
            label.TabStop = false;
            label.Text = "Attachment Properties";
            label.TextAlign = ContentAlignment.BottomLeft;
            this._docDesc.Dock = DockStyle.Bottom;
            this._docDesc.Label = "Description";
            this._docDesc.LabelSize = 100;
            this._docDesc.Location = new Point(0, 0x2f);
            this._docDesc.MaximumSize = new Size(0xf423f, 0x15);
            this._docDesc.MinimumSize = new Size(100, 0x15);
            this._docDesc.Name = "_docDesc";
            this._docDesc.ReadOnly = false;
            this._docDesc.Size = new Size(0x1a2, 0x15);
            this._docDesc.TabIndex = 2;
            this._docDesc.Value = "Test";
            this._docName.Dock = DockStyle.Bottom;
            this._docName.Label = "Name";
            this._docName.LabelSize = 100;
            this._docName.Location = new Point(0, 0x1a);
            this._docName.MaximumSize = new Size(0xf423f, 0x15);
            this._docName.MinimumSize = new Size(100, 0x15);
            this._docName.Name = "_docName";
            this._docName.ReadOnly = false;
            this._docName.Size = new Size(0x1a2, 0x15);
            this._docName.TabIndex = 3;
            this._docName.Value = "Test";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = Color.White;
            base.Controls.Add(label);
            base.Controls.Add(this._docName);
            base.Controls.Add(this._docDesc);
            base.Name = "AttachDocumentPanel";
            base.Size = new Size(0x1a2, 0x44);
            base.ResumeLayout(false);
        }
    }
}
