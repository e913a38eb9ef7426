namespace PelvaVio.Client.DocManager.UI.Panels
{
    partial class DocumentProperties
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
            this.components = new System.ComponentModel.Container();
            this._details = new System.Windows.Forms.Panel();
            this._propertiesHdr = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this._docInfo = new System.Windows.Forms.BindingSource(this.components);
            this._linkShowHide = new System.Windows.Forms.LinkLabel();
            this._linkEditSave = new System.Windows.Forms.LinkLabel();
            this._linkCancel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._docInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // _details
            // 
            this._details.AutoScroll = true;
            this._details.Dock = System.Windows.Forms.DockStyle.Fill;
            this._details.Location = new System.Drawing.Point(10, 24);
            this._details.Name = "_details";
            this._details.Size = new System.Drawing.Size(449, 105);
            this._details.TabIndex = 0;
            // 
            // _propertiesHdr
            // 
            this._propertiesHdr.Dock = System.Windows.Forms.DockStyle.Top;
            this._propertiesHdr.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._propertiesHdr.ForeColor = System.Drawing.Color.FromArgb(51, 51, 153);
            this._propertiesHdr.Location = new System.Drawing.Point(10, 0);
            this._propertiesHdr.MaximumSize = new System.Drawing.Size(99999, 24);
            this._propertiesHdr.MinimumSize = new System.Drawing.Size(5, 24);
            this._propertiesHdr.Name = "_propertiesHdr";
            this._propertiesHdr.Padding = new System.Windows.Forms.Padding(2);
            this._propertiesHdr.Size = new System.Drawing.Size(449, 24);
            this._propertiesHdr.TabIndex = 1;
            this._propertiesHdr.TabStop = false;
            this._propertiesHdr.Text = "Properties";
            this._propertiesHdr.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _docInfo
            // 
            this._docInfo.DataSource = typeof(PelvaVio.Client.BusinessObjects.DocInfoInfo);
            // 
            // _linkShowHide
            // 
            this._linkShowHide.AutoSize = true;
            this._linkShowHide.Location = new System.Drawing.Point(293, 8);
            this._linkShowHide.Name = "_linkShowHide";
            this._linkShowHide.Size = new System.Drawing.Size(29, 13);
            this._linkShowHide.TabIndex = 2;
            this._linkShowHide.TabStop = true;
            this._linkShowHide.Text = "Hide";
            this._linkShowHide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkShowHide_LinkClicked);
            // 
            // _linkEditSave
            // 
            this._linkEditSave.AutoSize = true;
            this._linkEditSave.Location = new System.Drawing.Point(150, 8);
            this._linkEditSave.Name = "_linkEditSave";
            this._linkEditSave.Size = new System.Drawing.Size(38, 13);
            this._linkEditSave.TabIndex = 3;
            this._linkEditSave.TabStop = true;
            this._linkEditSave.Text = "Modify";
            this._linkEditSave.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkEditSave_LinkClicked);
            // 
            // _linkCancel
            // 
            this._linkCancel.AutoSize = true;
            this._linkCancel.Location = new System.Drawing.Point(220, 8);
            this._linkCancel.Name = "_linkCancel";
            this._linkCancel.Size = new System.Drawing.Size(40, 13);
            this._linkCancel.TabIndex = 3;
            this._linkCancel.TabStop = true;
            this._linkCancel.Text = "Cancel";
            this._linkCancel.Visible = false;
            this._linkCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkCancel_LinkClicked);
            // 
            // DocumentProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._linkCancel);
            this.Controls.Add(this._linkEditSave);
            this.Controls.Add(this._linkShowHide);
            this.Controls.Add(this._details);
            this.Controls.Add(this._propertiesHdr);
            this.Name = "DocumentProperties";
            this.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.Size = new System.Drawing.Size(469, 129);
            ((System.ComponentModel.ISupportInitialize)(this._docInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private PelvaVio.Client.Common.UI.Controls.HeaderLabel _propertiesHdr;
        private System.Windows.Forms.BindingSource _docInfo;
        private System.Windows.Forms.Panel _details;
        private System.Windows.Forms.LinkLabel _linkShowHide;
        private System.Windows.Forms.LinkLabel _linkEditSave;
        private System.Windows.Forms.LinkLabel _linkCancel;
    }
}
