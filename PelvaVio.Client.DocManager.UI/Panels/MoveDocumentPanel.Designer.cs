namespace PelvaVio.Client.DocManager.UI.Panels
{
    partial class MoveDocumentPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._docDate = new PelvaVio.Client.Common.UI.Controls.NameValuePair();
            this._docDesc = new PelvaVio.Client.Common.UI.Controls.NameValuePair();
            this._docName = new PelvaVio.Client.Common.UI.Controls.NameValuePair();
            PelvaVio.Client.Common.UI.Controls.HeaderLabel fancyLabel2 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.SuspendLayout();
            // 
            // fancyLabel2
            // 
            fancyLabel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            fancyLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            fancyLabel2.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
            fancyLabel2.Location = new System.Drawing.Point(0, 3);
            fancyLabel2.MaximumSize = new System.Drawing.Size(99999, 24);
            fancyLabel2.MinimumSize = new System.Drawing.Size(5, 24);
            fancyLabel2.Name = "fancyLabel2";
            fancyLabel2.Padding = new System.Windows.Forms.Padding(2);
            fancyLabel2.Size = new System.Drawing.Size(418, 24);
            fancyLabel2.TabIndex = 4;
            fancyLabel2.TabStop = false;
            fancyLabel2.Text = "Move Properties";
            fancyLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _docDate
            // 
            this._docDate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._docDate.Label = "Date Created";
            this._docDate.LabelSize = 103;
            this._docDate.Location = new System.Drawing.Point(0, 69);
            this._docDate.MaximumSize = new System.Drawing.Size(999999, 21);
            this._docDate.MinimumSize = new System.Drawing.Size(100, 21);
            this._docDate.Name = "_docDate";
            this._docDate.Padding = new System.Windows.Forms.Padding(0, 3, 0, 4);
            this._docDate.ReadOnly = true;
            this._docDate.Size = new System.Drawing.Size(418, 21);
            this._docDate.TabIndex = 0;
            this._docDate.Value = "Test";
            // 
            // _docDesc
            // 
            this._docDesc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._docDesc.Label = "Description";
            this._docDesc.LabelSize = 100;
            this._docDesc.Location = new System.Drawing.Point(0, 48);
            this._docDesc.MaximumSize = new System.Drawing.Size(999999, 21);
            this._docDesc.MinimumSize = new System.Drawing.Size(100, 21);
            this._docDesc.Name = "_docDesc";
            this._docDesc.ReadOnly = false;
            this._docDesc.Size = new System.Drawing.Size(418, 21);
            this._docDesc.TabIndex = 2;
            this._docDesc.Value = "Test";
            // 
            // _docName
            // 
            this._docName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._docName.Label = "Name";
            this._docName.LabelSize = 100;
            this._docName.Location = new System.Drawing.Point(0, 27);
            this._docName.MaximumSize = new System.Drawing.Size(999999, 21);
            this._docName.MinimumSize = new System.Drawing.Size(100, 21);
            this._docName.Name = "_docName";
            this._docName.ReadOnly = false;
            this._docName.Size = new System.Drawing.Size(418, 21);
            this._docName.TabIndex = 3;
            this._docName.Value = "Test";
            // 
            // MoveDocumentPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(fancyLabel2);
            this.Controls.Add(this._docName);
            this.Controls.Add(this._docDesc);
            this.Controls.Add(this._docDate);
            this.Name = "MoveDocumentPanel";
            this.Size = new System.Drawing.Size(418, 90);
            this.ResumeLayout(false);
        }

        #endregion

        private PelvaVio.Client.Common.UI.Controls.NameValuePair _docDate;
        private PelvaVio.Client.Common.UI.Controls.NameValuePair _docDesc;
        private PelvaVio.Client.Common.UI.Controls.NameValuePair _docName;
    }
}
