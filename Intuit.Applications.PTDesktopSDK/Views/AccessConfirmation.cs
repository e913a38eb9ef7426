/*
 * Shows a modal Windows Forms dialog asking whether an external application may have read access
 * to the client data of an internal tax product, and returns the stored app info.
 * ShowAccessConfirmation first asks the AppInfoController whether access is already recorded; only
 * if not does it build the dialog, set its icon and label text for the product, and show it.
 * Choosing Grant stores access through the controller; Deny or closing the window stores nothing.
 * Either way, the caller gets whatever GetAppInfoByAppId returns afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Applications.PTDesktopSDK.Core;
using Intuit.Applications.PTDesktopSDK.Properties;
using NLog;
using IntegrationCache = Intuit.Applications.PTDesktopSDK.Core.IntegrationCache;

namespace Intuit.Applications.PTDesktopSDK.Views
{
    /// <summary>
    /// Dialog that asks the user whether an external application may access
    /// client data of the internal tax application.
    /// </summary>
    public class AccessConfirmation : Form
    {
        /// <summary>
        /// Shared by all instances; only loadIcon writes to it, when an icon resource fails to
        /// load.
        /// </summary>
        static Logger _Logger = LogManager.GetCurrentClassLogger();

        private IContainer components;
        private Label label1;
        private Label lbl_ExternalAppName;
        private Label label2;
        private Label lbl_InternalAppName;
        private Button btn_Grant;
        private Button btn_Deny;
        private Label lbl_AdditionalInfo;
        private Label label4;
        private Label lbl_accessRights;

        public AccessConfirmation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picks the window icon for the product; ProSeriesBasic2013 reuses the ProSeries 2013
        /// icon. An unlisted product or a resource exception hides the icon instead of failing, so
        /// the dialog can still be shown.
        /// </summary>
        internal void loadIcon(ProductType internalApp)
        {
            try{
                if (internalApp == ProductType.Lacerte2013)
                {
                    Icon = Resources.Lacerte13_icon;
                }
                else if (internalApp == ProductType.ProSeries2013 || internalApp == ProductType.ProSeriesBasic2013)
                {
                    Icon = Resources.ProSeries13_icon;
                }
                else if (internalApp == ProductType.ProSeries2014)
                {
                    Icon = Resources.ProSeries14_icon;
                }
                else if (internalApp == ProductType.Lacerte2014)
                {
                    Icon = Resources.Lacerte14_icon;
                }
                else if (internalApp == ProductType.ProSeries2015)
                {
                    Icon = Resources.ProSeries15_icon;
                }
                else if (internalApp == ProductType.Lacerte2015)
                {
                    Icon = Resources.Lacerte15_icon;
                }
                else if (internalApp == ProductType.Lacerte2016)
                {
                    Icon = Resources.Lacerte16_icon;
                }
                else if (internalApp == ProductType.ProSeries2016)
                {
                    Icon = Resources.ProSeries16_icon;
                }
                else if (internalApp == ProductType.Lacerte2017)
                {
                    Icon = Resources.Lacerte17_icon;
                }
                else if (internalApp == ProductType.ProSeries2017)
                {
                    Icon = Resources.ProSeries17_icon;
                }
                else
                {
                    ShowIcon = false;
                }
            } catch(Exception e){
                _Logger.ErrorException("An exception occurred loading the internal app icon", e);
                ShowIcon = false;
            }
        }

        /**
         * Ask the user if the external application should be granted access
         */
        public static IntegrationCache.AppInfo ShowAccessConfirmation(IntegrationCache.AppInfoController appInfoController, string externalApp, ProductType internalApp, string appId)
        {
            // If we don't have a record, it is a new request, so ask the user
            if (!appInfoController.HaveClientDataAccess(appId, externalApp, internalApp))
            {
                AccessConfirmation accessConfirmation = new AccessConfirmation();
                // The icon is set before the labels, but InternalAppName on the next line throws
                // for unlisted products, so such a product fails here before the dialog ever
                // appears.
                accessConfirmation.loadIcon(internalApp);
                
                accessConfirmation.lbl_ExternalAppName.Text = externalApp;
                String internalAppName = InternalAppName(internalApp);
                accessConfirmation.lbl_InternalAppName.Text = internalAppName;
                // Replaces the designer placeholder "<app>". For Lacerte2016 this reads "any time,
                // even if 2016 Lacerte Tax is not running?".
                accessConfirmation.lbl_AdditionalInfo.Text = "any time, even if " + internalAppName + " is not running?";
                accessConfirmation.lbl_accessRights.Text = "- Enhance the " + internalAppName + " user interface";

                // They may have opted to deny (in which case ShowDialog() returns not OK)
                var response = accessConfirmation.ShowDialog();
                // Only the Grant button has DialogResult.OK; Deny returns Cancel, and so does
                // closing the window. In those cases nothing is written, so no denial is recorded.
                if (response == DialogResult.OK)
                {
                    // The user said Yes. Grant access.
                    appInfoController.SetClientDataAccess(true, appId, internalApp);
                }
            }

            // Look up the stored app info, whether access was remembered, just granted or denied.
            IntegrationCache.AppInfo appInfo = appInfoController.GetAppInfoByAppId(appId, externalApp, internalApp);
            return appInfo;
        }

        /// <summary>
        /// Maps each supported product to its display name, for example ProSeries2015 to "2015
        /// ProSeries". Any other value throws ArgumentOutOfRangeException with the value in the
        /// message.
        /// </summary>
        private static String InternalAppName(ProductType product)
        {
            switch(product)
            {
                case ProductType.Lacerte2013:
                    return "2013 Lacerte Tax";
                case ProductType.ProSeries2013:
                    return "2013 ProSeries";
                case ProductType.ProSeriesBasic2013:
                    return "2013 ProSeriesBasic";
                case ProductType.ProSeries2014:
                    return "2014 ProSeries";
                case ProductType.ProSeries2015:
                    return "2015 ProSeries";
                case ProductType.Lacerte2014:
                    return "2014 Lacerte Tax";
                case ProductType.Lacerte2015:
                    return "2015 Lacerte Tax";
                case ProductType.Lacerte2016:
                    return "2016 Lacerte Tax";
                case ProductType.ProSeries2016:
                    return "2016 ProSeries";
                case ProductType.Lacerte2017:
                    return "2017 Lacerte Tax";
                case ProductType.ProSeries2017:
                    return "2017 ProSeries";
                default:
                    throw new ArgumentOutOfRangeException("Invalid Product Type: " + product);
            }
        }

        /// <summary>
        /// Grant closes the dialog through its DialogResult property set in InitializeComponent;
        /// this handler adds no further work.
        /// </summary>
        private void btn_Grant_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The base Form disposal also disposes the child controls added to Controls; components is
        /// released here only when it is non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed-size, non-resizable dialog that is centred on screen and kept TopMost, so
        /// it stays above other windows. Grant and Deny carry DialogResult OK and Cancel, which end
        /// ShowDialog. The text of three labels is only a placeholder, which ShowAccessConfirmation
        /// overwrites before showing the dialog. Layout is suspended while the controls are set up,
        /// then resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lbl_ExternalAppName = new Label();
            this.label2 = new Label();
            this.lbl_InternalAppName = new Label();
            this.btn_Grant = new Button();
            this.btn_Deny = new Button();
            this.lbl_AdditionalInfo = new Label();
            this.label4 = new Label();
            this.lbl_accessRights = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 11);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(188, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Would you like to grant the application";
            // 
            // lbl_ExternalAppName
            // 
            this.lbl_ExternalAppName.AutoSize = true;
            this.lbl_ExternalAppName.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ExternalAppName.Location = new Point(19, 34);
            this.lbl_ExternalAppName.Margin = new Padding(2, 0, 2, 0);
            this.lbl_ExternalAppName.Name = "lbl_ExternalAppName";
            this.lbl_ExternalAppName.Size = new Size(41, 13);
            this.lbl_ExternalAppName.TabIndex = 1;
            this.lbl_ExternalAppName.Text = "label2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(10, 59);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(167, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Read only access to client data in";
            // 
            // lbl_InternalAppName
            // 
            this.lbl_InternalAppName.AutoSize = true;
            this.lbl_InternalAppName.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_InternalAppName.Location = new Point(19, 82);
            this.lbl_InternalAppName.Margin = new Padding(2, 0, 2, 0);
            this.lbl_InternalAppName.Name = "lbl_InternalAppName";
            this.lbl_InternalAppName.Size = new Size(41, 13);
            this.lbl_InternalAppName.TabIndex = 3;
            this.lbl_InternalAppName.Text = "label3";
            // 
            // btn_Grant
            // 
            this.btn_Grant.DialogResult = DialogResult.OK;
            this.btn_Grant.Location = new Point(73, 209);
            this.btn_Grant.Margin = new Padding(2);
            this.btn_Grant.Name = "btn_Grant";
            this.btn_Grant.Size = new Size(56, 24);
            this.btn_Grant.TabIndex = 4;
            this.btn_Grant.Text = "Grant";
            this.btn_Grant.UseVisualStyleBackColor = true;
            this.btn_Grant.Click += new EventHandler(this.btn_Grant_Click);
            // 
            // btn_Deny
            // 
            this.btn_Deny.DialogResult = DialogResult.Cancel;
            this.btn_Deny.Location = new Point(140, 209);
            this.btn_Deny.Margin = new Padding(2);
            this.btn_Deny.Name = "btn_Deny";
            this.btn_Deny.Size = new Size(56, 24);
            this.btn_Deny.TabIndex = 5;
            this.btn_Deny.Text = "Deny";
            this.btn_Deny.UseVisualStyleBackColor = true;
            // 
            // lbl_AdditionalInfo
            // 
            this.lbl_AdditionalInfo.AutoSize = true;
            this.lbl_AdditionalInfo.Location = new Point(10, 107);
            this.lbl_AdditionalInfo.Margin = new Padding(2, 0, 2, 0);
            this.lbl_AdditionalInfo.Name = "lbl_AdditionalInfo";
            this.lbl_AdditionalInfo.Size = new Size(186, 13);
            this.lbl_AdditionalInfo.TabIndex = 6;
            this.lbl_AdditionalInfo.Text = "any time, even if <app> is not running ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(11, 141);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(140, 26);
            this.label4.TabIndex = 7;
            this.label4.Text = "Access rights:\r\n\t- Read access to client data";
            // 
            // lbl_accessRights
            // 
            this.lbl_accessRights.AutoSize = true;
            this.lbl_accessRights.Location = new Point(11, 169);
            this.lbl_accessRights.Margin = new Padding(2, 0, 2, 0);
            this.lbl_accessRights.Name = "lbl_accessRights";
            this.lbl_accessRights.Size = new Size(174, 13);
            this.lbl_accessRights.TabIndex = 8;
            this.lbl_accessRights.Text = "- Enhance the <app> user interface";
            // 
            // AccessConfirmation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(281, 248);
            this.Controls.Add(this.lbl_accessRights);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbl_AdditionalInfo);
            this.Controls.Add(this.btn_Deny);
            this.Controls.Add(this.btn_Grant);
            this.Controls.Add(this.lbl_InternalAppName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbl_ExternalAppName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccessConfirmation";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Access Confirmation";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
