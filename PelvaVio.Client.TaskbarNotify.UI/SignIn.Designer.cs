using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.TaskbarNotify.UI
{
	partial class SignIn
	{
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private Label emailLabel;
		private TextBox email;
		private Label passwordLabel;
		private LinkLabel signInLink;
		private LinkLabel cancelLink;
		private TextBox password;
		private CheckBox _rememberMe;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.emailLabel = new System.Windows.Forms.Label();
			this.email = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.signInLink = new System.Windows.Forms.LinkLabel();
			this.cancelLink = new System.Windows.Forms.LinkLabel();
			this.password = new System.Windows.Forms.TextBox();
			this._rememberMe = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// emailLabel
			// 
			this.emailLabel.AutoSize = true;
			this.emailLabel.BackColor = System.Drawing.Color.Transparent;
			this.emailLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.emailLabel.ForeColor = System.Drawing.Color.Black;
			this.emailLabel.Location = new System.Drawing.Point(12, 20);
			this.emailLabel.Name = "emailLabel";
			this.emailLabel.Size = new System.Drawing.Size(31, 13);
			this.emailLabel.TabIndex = 0;
			this.emailLabel.Text = "Email";
			// 
			// email
			// 
			this.email.Location = new System.Drawing.Point(80, 20);
			this.email.Name = "email";
			this.email.Size = new System.Drawing.Size(138, 20);
			this.email.TabIndex = 1;
			// 
			// passwordLabel
			// 
			this.passwordLabel.AutoSize = true;
			this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
			this.passwordLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.passwordLabel.ForeColor = System.Drawing.Color.Black;
			this.passwordLabel.Location = new System.Drawing.Point(12, 53);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(53, 13);
			this.passwordLabel.TabIndex = 2;
			this.passwordLabel.Text = "Password";
			// 
			// signInLink
			// 
			this.signInLink.ActiveLinkColor = System.Drawing.Color.Black;
			this.signInLink.AutoSize = true;
			this.signInLink.BackColor = System.Drawing.Color.Transparent;
			this.signInLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.signInLink.ForeColor = System.Drawing.Color.Black;
			this.signInLink.LinkColor = System.Drawing.Color.Black;
			this.signInLink.Location = new System.Drawing.Point(77, 94);
			this.signInLink.Name = "signInLink";
			this.signInLink.Size = new System.Drawing.Size(40, 13);
			this.signInLink.TabIndex = 5;
			this.signInLink.TabStop = true;
			this.signInLink.Text = "&Sign In";
			this.signInLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.singInLink_LinkClicked);
			// 
			// cancelLink
			// 
			this.cancelLink.ActiveLinkColor = System.Drawing.Color.Black;
			this.cancelLink.AutoSize = true;
			this.cancelLink.BackColor = System.Drawing.Color.Transparent;
			this.cancelLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.cancelLink.ForeColor = System.Drawing.Color.Black;
			this.cancelLink.LinkColor = System.Drawing.Color.Black;
			this.cancelLink.Location = new System.Drawing.Point(133, 94);
			this.cancelLink.Name = "cancelLink";
			this.cancelLink.Size = new System.Drawing.Size(93, 13);
			this.cancelLink.TabIndex = 6;
			this.cancelLink.TabStop = true;
			this.cancelLink.Text = "&Forgot Password?";
			this.cancelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.cancelLink_LinkClicked);
			// 
			// password
			// 
			this.password.Location = new System.Drawing.Point(80, 47);
			this.password.Name = "password";
			this.password.PasswordChar = '*';
			this.password.Size = new System.Drawing.Size(138, 20);
			this.password.TabIndex = 3;
			// 
			// _rememberMe
			// 
			this._rememberMe.AutoSize = true;
			this._rememberMe.BackColor = System.Drawing.Color.Transparent;
			this._rememberMe.Location = new System.Drawing.Point(80, 71);
			this._rememberMe.Name = "_rememberMe";
			this._rememberMe.Size = new System.Drawing.Size(94, 17);
			this._rememberMe.TabIndex = 4;
			this._rememberMe.Text = "Remember email";
			this._rememberMe.UseVisualStyleBackColor = false;
			// 
			// SignIn
			// 
			this.AcceptButton = signInLink;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = cancelLink;
			this.ClientSize = new System.Drawing.Size(248, 123);
			this.Controls.Add(this._rememberMe);
			this.Controls.Add(this.password);
			this.Controls.Add(this.cancelLink);
			this.Controls.Add(this.signInLink);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.email);
			this.Controls.Add(this.emailLabel);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "SignIn";
			this.Text = "BelnoRen - SignIn";
			this.Load += new System.EventHandler(this.SignIn_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
