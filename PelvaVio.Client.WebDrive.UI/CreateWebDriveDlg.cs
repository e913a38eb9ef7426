/*
 * Collects an e-mail, password and drive name through the body panel, tests them against the vault
 * service, then saves drive options and publishes a web-drive connect event. The panel's
 * ValuesChanged event feeds one validation method, which enables OK only when all four panel
 * values are non-empty and the drive setting is not "error". On OK that check reruns and a
 * GetServerInfo call tests the credentials. Only after it succeeds are the options saved, the
 * event published and the dialog closed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Web.Interfaces;
using System.Drawing;
using PelvaVioService = PelvaVio.Client.Web.Interfaces.VaultApplicationClient;
using PelvaVio.Client.Artwork;


namespace PelvaVio.Client.WebDrive.UI.Dialog
{
    public class CreateWebDriveDlg : DialogBox
    {
        public CreateWebDriveDlg()
            : base(DialogHeaderStyle.TitleText, DialogFooterStyle.Ok, new CreateWebDrivePanel())
        {
            InitializeComponent();

            // The caption and the header title share one resource string.
            Text = TitleText = Resources.CreateWebDriveTitle;
            SubTitleText = Resources.CreateWebDriveSubTitle;
            HeaderImage = ClientArtwork.about_48;
            AcceptButton.Click += AcceptButton_Click;
            DialogButtonPanel.TabIndex = 20;
            
        }

        /// <summary>
        /// The cast holds because the constructor always passes a CreateWebDrivePanel to the base
        /// as the dialog body.
        /// </summary>
        private CreateWebDrivePanel Panel
        {
            get { return (CreateWebDrivePanel)DialogBody; }
        }

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            // This 450 by 450 size replaces the 674 by 480 client size set in InitializeComponent,
            // because OnLoad runs after the constructor.
            Height = 450;
            Width = 450;
            CenterToScreen();
            Panel.ValuesChanged += Panel_ValuesChanged;
            // Evaluates the starting values, but OK is then disabled anyway, so it stays off until
            // the panel raises ValuesChanged.
            Panel_ValuesChanged(Panel, EventArgs.Empty);
            AcceptButton.Enabled = false;
            ActiveControl = Panel;
        }

        private void AcceptButton_Click(object sender, EventArgs e)
        {
            // Rechecks the values, so a click while any field is incomplete does nothing.
            Panel_ValuesChanged(sender, e);
            if (!AcceptButton.Enabled)
                return;

            // Test the connection
            VaultApplicationClient service = new VaultApplicationClient();
            service.AuthenticationTokenValue = new AuthenticationToken();
            service.AuthenticationTokenValue.Username = Panel.EMail;
            service.AuthenticationTokenValue.Password = Panel.Password;
            service.AuthenticationTokenValue.Token = null;
            try
            {
                service.GetServerInfo();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(this, ex.Message, @"Connection error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting None keeps the form open after the error box, so the user can correct
                // the input.
                DialogResult = DialogResult.None;
                return;
            }

            // Options are written only once the connection test has passed.
            OptionsConfig config = OptionsConfig.Fetch();
            config.AutoConnectWebDrive = Panel.Reconnect;
            config.WebDriveLetter = Panel.DriveName;
            config.Save();
            ConnectWebDriveEventArgs.Publish(this, new ConnectWebDriveEventArgs(Panel.DriveName, Panel.EMail, Panel.Password));
            try
            {
                // Any failure to start the drive name is swallowed, so the dialog still closes
                // with OK.
                Process.Start(Panel.DriveName);
            }
            catch
            {
                
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Panel_ValuesChanged(object sender, EventArgs e)
        {
            // The null check lets this method run even when no accept button exists.
            if (AcceptButton != null)
            {
                AcceptButton.Enabled = !string.IsNullOrEmpty(Panel.EMail) &&
                                       !string.IsNullOrEmpty(Panel.Password) &&
                                       !string.IsNullOrEmpty(Panel.DriveName) &&
                                       !string.IsNullOrEmpty(Panel.DriveSetting) &&
                                       Panel.DriveSetting != "error";

            }
        }

        #region Windows Form Designer generated code

        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            DialogBody.Size = new System.Drawing.Size(674, 380);
            // 
            // CreateWebDriveDlg
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 480);
            this.Name = "CreateWebDriveDlg";
            this.Text = "CreateWebDriveDlg - BelnoRen";
            this.ResumeLayout(false);

        }
        #endregion


    }
}
