namespace PelvaVio.SignUp.UI.SignUpSteps
{
	partial class StepAccountInfo
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlUserInfo;
		private System.Windows.Forms.Label lblHeadingUserInfo;
		private System.Windows.Forms.Label lblHeadingCompanyInfo;
		private System.Windows.Forms.Panel pnlCompanyInfo;
		private System.Windows.Forms.Label lblTOS;
		private System.Windows.Forms.LinkLabel linkTOS;
		private System.Windows.Forms.Label lblHeader;
		private System.ComponentModel.BackgroundWorker backgroundWorker;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pnlUserInfo = new System.Windows.Forms.Panel();
			this.lblHeadingUserInfo = new System.Windows.Forms.Label();
			this.lblHeadingCompanyInfo = new System.Windows.Forms.Label();
			this.pnlCompanyInfo = new System.Windows.Forms.Panel();
			this.lblTOS = new System.Windows.Forms.Label();
			this.linkTOS = new System.Windows.Forms.LinkLabel();
			this.lblHeader = new System.Windows.Forms.Label();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			((System.ComponentModel.ISupportInitialize)(this._bindings)).BeginInit();
			this.SuspendLayout();
			// 
			// btnPrev
			// 
			this.btnPrev.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnPrev.FlatAppearance.BorderSize = 3;
			this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
			this.btnPrev.TabIndex = 7;
			// 
			// btnNext
			// 
			this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnNext.FlatAppearance.BorderSize = 3;
			this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
			this.btnNext.TabIndex = 8;
			// 
			// pnlUserInfo
			// 
			this.pnlUserInfo.Location = new System.Drawing.Point(24, 67);
			this.pnlUserInfo.Name = "pnlUserInfo";
			this.pnlUserInfo.Size = new System.Drawing.Size(368, 166);
			this.pnlUserInfo.TabIndex = 33;
			// 
			// lblHeadingUserInfo
			// 
			this.lblHeadingUserInfo.AutoSize = true;
			this.lblHeadingUserInfo.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeadingUserInfo.Location = new System.Drawing.Point(17, 40);
			this.lblHeadingUserInfo.Name = "lblHeadingUserInfo";
			this.lblHeadingUserInfo.Size = new System.Drawing.Size(142, 17);
			this.lblHeadingUserInfo.TabIndex = 34;
			this.lblHeadingUserInfo.Text = "User Information";
			// 
			// lblHeadingCompanyInfo
			// 
			this.lblHeadingCompanyInfo.AutoSize = true;
			this.lblHeadingCompanyInfo.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeadingCompanyInfo.Location = new System.Drawing.Point(17, 247);
			this.lblHeadingCompanyInfo.Name = "lblHeadingCompanyInfo";
			this.lblHeadingCompanyInfo.Size = new System.Drawing.Size(180, 17);
			this.lblHeadingCompanyInfo.TabIndex = 35;
			this.lblHeadingCompanyInfo.Text = "Company Information";
			// 
			// pnlCompanyInfo
			// 
			this.pnlCompanyInfo.Location = new System.Drawing.Point(23, 276);
			this.pnlCompanyInfo.Name = "pnlCompanyInfo";
			this.pnlCompanyInfo.Size = new System.Drawing.Size(369, 34);
			this.pnlCompanyInfo.TabIndex = 36;
			// 
			// lblTOS
			// 
			this.lblTOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTOS.Location = new System.Drawing.Point(20, 326);
			this.lblTOS.Name = "lblTOS";
			this.lblTOS.Size = new System.Drawing.Size(210, 25);
			this.lblTOS.TabIndex = 23;
			this.lblTOS.Text = "By continuing, you agree to our ";
			// 
			// linkTOS
			// 
			this.linkTOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkTOS.Location = new System.Drawing.Point(223, 326);
			this.linkTOS.Name = "linkTOS";
			this.linkTOS.Size = new System.Drawing.Size(125, 23);
			this.linkTOS.TabIndex = 20;
			this.linkTOS.TabStop = true;
			this.linkTOS.Text = "Terms of Service";
			this.linkTOS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTOS_LinkClicked);
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Verdana", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeader.Location = new System.Drawing.Point(14, 10);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(313, 20);
			this.lblHeader.TabIndex = 39;
			this.lblHeader.Text = "Create your BelnoRen account";
			// 
			// StepAccountInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlCompanyInfo);
			this.Controls.Add(this.lblHeadingUserInfo);
			this.Controls.Add(this.pnlUserInfo);
			this.Controls.Add(this.linkTOS);
			this.Controls.Add(this.lblTOS);
			this.Controls.Add(this.lblHeadingCompanyInfo);
			this.Controls.Add(this.lblHeader);
			this.Name = "StepAccountInfo";
			this.Size = new System.Drawing.Size(395, 400);
			this.Controls.SetChildIndex(this.lblHeader, 0);
			this.Controls.SetChildIndex(this.lblHeadingCompanyInfo, 0);
			this.Controls.SetChildIndex(this.lblTOS, 0);
			this.Controls.SetChildIndex(this.linkTOS, 0);
			this.Controls.SetChildIndex(this.pnlUserInfo, 0);
			this.Controls.SetChildIndex(this.lblHeadingUserInfo, 0);
			this.Controls.SetChildIndex(this.pnlCompanyInfo, 0);
			((System.ComponentModel.ISupportInitialize)(this._bindings)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
