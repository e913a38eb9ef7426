namespace PelvaVio.Client.Scanner.UI.Panels
{
	partial class InstructionPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLabel;
        private System.Windows.Forms.Label _label;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._headerLabel = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this._label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _headerLabel
            // 
            this._headerLabel.BackColor = System.Drawing.Color.Transparent;
            this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._headerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this._headerLabel.Location = new System.Drawing.Point(0, 0);
            this._headerLabel.MaximumSize = new System.Drawing.Size(99999, 24);
            this._headerLabel.MinimumSize = new System.Drawing.Size(5, 24);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Padding = new System.Windows.Forms.Padding(2);
            this._headerLabel.Size = new System.Drawing.Size(280, 24);
            this._headerLabel.TabIndex = 0;
            this._headerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _label
            // 
            this._label.BackColor = System.Drawing.Color.Transparent;
            this._label.Dock = System.Windows.Forms.DockStyle.Fill;
            this._label.Location = new System.Drawing.Point(0, 24);
            this._label.Name = "_label";
            this._label.Padding = new System.Windows.Forms.Padding(10);
            this._label.Size = new System.Drawing.Size(280, 320);
            this._label.TabIndex = 1;
            // 
            // InstructionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._label);
            this.Controls.Add(this._headerLabel);
            this.Name = "InstructionPanel";
            this.Size = new System.Drawing.Size(280, 344);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
