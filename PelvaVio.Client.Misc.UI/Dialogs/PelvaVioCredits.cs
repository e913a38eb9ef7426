/*
 * Shows a fixed-size credits dialog, centred on its parent, whose body is a read-only, borderless
 * rich text box filled with RTF from CreditsResource. The box is added to the dialog body only if
 * assigning the RTF succeeds.
 */
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;

namespace PelvaVio.Client.Misc.UI.Dialogs
{
	internal class PelvaVioCredits : PelvaVio.Client.Common.UI.Dialogs.DialogBox
	{
        private RichTextBox _contents;
        private System.ComponentModel.IContainer components = null;

		public PelvaVioCredits() 
            : base(PelvaVio.Client.Common.UI.Dialogs.DialogHeaderStyle.Plain, 
                   PelvaVio.Client.Common.UI.Dialogs.DialogFooterStyle.AcceptAndCancel)
		{
            // Header texts are set before InitializeComponent. The window Text is set afterwards,
            // so it replaces the value the designer assigns.
            TitleText    = "BelnoRen Windows Deskop Credits";
            SubTitleText = Resources.AboutSubTitle;
            HeaderImage  = ClientArtwork.about_48;

			InitializeComponent();

			Text               = Resources.CreditsTitle;			
            _contents = new RichTextBox() 
                { 
                    Dock = DockStyle.Fill, 
                    AcceptsTab = false, 
                    HideSelection = true, 
                    ReadOnly = true, 
                    AutoWordSelection = false, 
                    WordWrap = true,
                    BorderStyle = BorderStyle.None,
                    BackColor = Color.White
                };
            // If the RTF cannot be loaded, the exception is swallowed and the body is left empty
            // with its original padding.
            try
            {
                _contents.Rtf = CreditsResource.CreditsInfo;
                DialogBody.Padding = new Padding(0);
                DialogBody.Controls.Add(_contents);
            }
            catch
            {}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            //
            // DialogBody
            //
            this.DialogBody.Location = new System.Drawing.Point(9, 69);
            this.DialogBody.Size = new System.Drawing.Size(512, 228);
            //
            // PelvaVioCredits
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 346);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "PelvaVioCredits";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PelvaVioCredits - BelnoRen";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
