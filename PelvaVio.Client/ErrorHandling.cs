/*
 * Error dialog that shows a message with clickable hyperlinks, a Copy Details context menu and an
 * optional Send to Support button. The constructors normalize the message and keep it, along with
 * any exception text, in fields. The copy and support handlers later prefer the exception text
 * when it is present. Failures in title lookup, link adding, browsing, copying and filling the
 * support request are swallowed, so the dialog itself does not throw.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.Utils;
using PelvaVio.Resources;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio
{
	public class ErrorHandling : DialogBox
	{
		private string _title = null;
		private string _message = null;
		private string _exception = null;

		LinkLabel _details;
		Button _support;

		private System.ComponentModel.IContainer components = null;

		public ErrorHandling(string title, string message)
			: this(title, message, true)
		{
		}

		public ErrorHandling(string title, string message, bool allowSendToSupport)
			: base(DialogHeaderStyle.Custom, DialogFooterStyle.Close)
		{
			InitializeComponent();

			try
			{
				// The resource title is only a default: a failed lookup is ignored, and a
				// non-empty title argument replaces it below.
				this.TitleText = ResourceStrings.ErrorTitle;
			}
			catch {}

			_details.TextAlign = ContentAlignment.TopLeft;
			_details.UseMnemonic = false;
			_details.Links.Clear();
			_details.LinkClicked += new LinkLabelLinkClickedEventHandler(VisitLink);

			if (!string.IsNullOrEmpty(title))
				this.TitleText = string.Format("{0}", title);

			string details = string.Format("{0}", message);
			// Carriage returns are dropped first so each line break becomes exactly one platform
			// newline; for example "a\r\nb" becomes "a", NewLine, "b".
			details = details.Replace("\r", "").Replace("\n", System.Environment.NewLine);
			
			_details.Text = details;
			// Parse returns link ranges for the rewritten text it hands back, and that text
			// replaces the label text and becomes the stored message.
			LinkLabel.Link[] links = PelvaVio.Client.Common.UI.Utilities.Hyperlinks.Parse(details, out details);
			_details.Text = details;

			foreach (LinkLabel.Link link in links)
			{
				try
				{
					_details.Links.Add(link);
				}
				catch
				{
				}
			}
			
			_details.ContextMenu = new ContextMenu(
				new MenuItem[] { 
							   new MenuItem("Copy Details", new EventHandler(Copy)),
							   }
				);

			_support.Visible = allowSendToSupport;
			_title = this.TitleText;
			_message = details;
			_exception = null;
		}

		public ErrorHandling(ExceptionEventArgs args) :
			this((string)null, string.IsNullOrEmpty(args.Message) ? (args.Exception != null ? args.Exception.Message : string.Empty) : args.Message)
		{
			if (args.Exception != null)
				_exception = args.Exception.ToString();
		}

		private void VisitLink(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string link = e.Link.LinkData as string;
			if (string.IsNullOrEmpty(link))
				return;				
			
			try
			{
				try
				{
					ServiceManager.Get<IClientBrowser>().Launch(link);
				}
				catch(BelnoRen.ServiceDoesNotExistException)
				{
					Uri linkUri = new Uri(link, UriKind.Absolute);
					if (linkUri.Scheme == "http" || linkUri.Scheme == "https")							
						System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
				}
			}
			catch {}
		}

		private void Copy(object sender, EventArgs args)
		{
			string copy = _message;	

			if (!string.IsNullOrEmpty(_exception))
				copy = _exception;

			try
			{
				Clipboard.SetText(copy);
			}
			catch
			{
			}
		}

		private void _support_Click(object sender, EventArgs e)
		{
			// Must declare here, [FormatException caught when dialog is closed and then support button is pressed]
			ISupportRequest request = null;
			try
			{
				// FormatException caught here [Win32Exception occurs on WinXp VPC]if the dialog has been closed by the time you get here)
				request = RequestSupportDetailsEventArgs.Publish();
			}
			catch
			{
				// If publishing the support request fails, the dialog stays open and nothing is
				// sent.
				return;
			}

			try
			{
				if (!string.IsNullOrEmpty(_exception))
					request.ExceptionDetails = _exception;
				else
					request.ExceptionDetails = _message;

				request.Description = _message;
			}
			catch
			{
			}

			IUITaskContext task = new ErrorReportDlgTask(null, request);
			task.Spawn();

			Close();
		}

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
			this._details = new LinkLabel();
			this._support = new Button();
			this.DialogBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogBody
			// 
			this.DialogBody.Controls.Add(this._support);
			this.DialogBody.Controls.Add(this._details);
			this.DialogBody.MinimumSize = new Size(250, 200);
			this.DialogBody.Size = new Size(464, 220);
			// 
			// _details
			// 
			this._details.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._details.BackColor = Color.White;
			this._details.Location = new Point(10, 10);
			this._details.Name = "_details";
			this._details.Size = new Size(444, 168);
			this._details.TabIndex = 1;
			// 
			// _support
			// 
			this._support.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._support.Location = new Point(346, 184);
			this._support.Name = "_support";
			this._support.Size = new Size(108, 23);
			this._support.TabIndex = 26;
			this._support.TabStop = false;
			this._support.Text = "Send to Support";
			this._support.UseVisualStyleBackColor = true;
			this._support.Click += new EventHandler(this._support_Click);
			// 
			// ErrorHandling
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(464, 320);
			this.MinimizeBox = true;
			this.MinimumSize = new Size(457, 327);
			this.Name = "ErrorHandling";
			this.ShowInTaskbar = true;
			this.DialogBody.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
