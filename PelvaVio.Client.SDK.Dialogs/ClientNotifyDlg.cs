/*
 * Shows a list of context notes in a dialog with a close-only footer. The public constructor wraps
 * the notes in a NotificationList and chains to the protected one. That constructor passes the
 * panel to the base dialog as its body, then sets the title, subtitle, header image and size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Panels.Misc;
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.Dialogs
{
	/// <summary>
	///     Dialog for alerts and notifications.
	/// </summary>
	public class ClientNotifyDlg : DialogBox
	{
        private readonly NotificationList _content;
        private IContainer components;
        private ToolTip _toolTip;

		protected override string SpecificHelpTopic
		{
			get { return Resources.NotifyHelpTopic; }
		}

        public ClientNotifyDlg(IContextNoteList notes)
            : this(new NotificationList(notes))
        {
        }

        protected ClientNotifyDlg(NotificationList content)
            : base(DialogHeaderStyle.Default, DialogFooterStyle.Close, content)
        {
            InitializeComponent();
            _content = content;

            TitleText = Resources.NotifyTitle;
            SubTitleText = Resources.NotifySubTitle;
            HeaderImage = ClientArtwork.notify_48;

            // These are set after InitializeComponent, so they replace its 668x480 client size.
            Width = 500;
            Height = 400;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes the tooltip created with it.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            _toolTip = new ToolTip(components);
            SuspendLayout();
            DialogBody.Size = new Size(668, 380);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(668, 480);
            Name = "ClientNotifyDlg";
            ResumeLayout(false);
        }
    }
}
