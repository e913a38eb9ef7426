/*
 * A Windows Forms wizard page that offers two choices: run the custom template setup, or skip to
 * the default template. The owner constructor takes the shared controller from the owner dialog,
 * relays its PropertyChanged as ValidationChanged, and records any installed DMS template in
 * SourceTemplate. OnShown sets the dialog header and hides Previous. OnMoveNext restores Previous,
 * stops the relay, writes IsDms and WizardSkipped to the controller, and returns a new panel
 * chosen from the radio choice and SourceTemplate. The two Click handlers keep the radio buttons
 * exclusive.
 */
using System;
using PelvaVio.Client.Artwork;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
    /// <summary>
    /// First wizard page. Lets the user pick a custom template setup or the default template, and
    /// picks the next panel from that choice and from whether a DMS template is installed.
    /// </summary>
    internal class WelcomePanel : UserControl, IWizardPanel
    {
        /// <summary>
        /// Set only by the owner constructor. An instance built with the parameterless constructor
        /// has null _owner and _data, so the wizard methods need the owner constructor.
        /// </summary>
        private readonly GettingStartedDlg _owner;
        /// <summary>
        /// The same object as _owner.Controller, so values written here are stored on the owner's
        /// controller rather than in this panel.
        /// </summary>
        private readonly Client.DataModel.Controllers.GettingStartedController _data;
        /// <inheritdoc />
        public event EventHandler ValidationChanged;

        private IContainer components;
        private Panel panel1;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Label label2;
        private Panel panel6;
        private Panel panel7;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox _wizardTip1;
        private Panel panel8;
        private Label label3;
        private Panel panel9;
        private Panel panel10;
        private TableLayoutPanel tableLayoutPanel2;
        private PictureBox _wizardTip2;
        private Panel panel11;
        private Label label4;
        private Panel panel14;
        private Panel panel13;
        private Panel panel12;
        private Panel panel15;
        private Label label5;
        private TableLayoutPanel tableLayoutPanel4;
        private PictureBox _wizardTip4;
        private Panel panel17;
        private Label label7;
        private TableLayoutPanel tableLayoutPanel3;
        private PictureBox _wizardTip3;
        private Panel panel16;
        private Label label6;
        private Panel panel18;
        private Panel panel19;
        private Panel panel20;
        private TableLayoutPanel tableLayoutPanel5;
        private Panel panel21;
        private PictureBox _continueOptionImage;
        private Panel panel22;
        private TableLayoutPanel tableLayoutPanel6;
        private Panel panel23;
        private RadioButton _continueOptionCheck;
        private Panel panel24;
        private Label label8;
        private TableLayoutPanel tableLayoutPanel7;
        private Panel panel25;
        private PictureBox _optOutOptionImage;
        private Panel panel26;
        private TableLayoutPanel tableLayoutPanel8;
        private Panel panel27;
        private RadioButton _optOutOptionCheck;
        private Panel panel28;
        private Label label9;

        public WelcomePanel()
        {
            // Must run first, because the picture boxes and radio buttons assigned below are
            // created inside it.
            InitializeComponent();

            _wizardTip1.Image = ClientArtwork.dms_1_03;
            _wizardTip2.Image = ClientArtwork.dms_1_03;
            _wizardTip3.Image = ClientArtwork.dms_1_03;
            _wizardTip4.Image = ClientArtwork.dms_1_03;
            _continueOptionImage.Image = ClientArtwork._1_0a_opt1_graphic;
            _optOutOptionImage.Image = ClientArtwork._1_0a_opt2_graphic;

            // The custom setup option is selected by default.
            _continueOptionCheck.Checked = true;
            // Setting Checked in code does not raise Click, so the handlers do not run here and
            // WizardSkipped keeps whatever value the controller already had.
            _optOutOptionCheck.Checked = false;
        }

        public WelcomePanel(GettingStartedDlg owner)
            : this()
        {
            _owner = owner;
            _data = _owner.Controller;
            // Subscribed before SourceTemplate is assigned, so any PropertyChanged raised by that
            // assignment already reaches ValidationChanged.
            _data.PropertyChanged += DataOnPropertyChanged;
            try 
            {
                // Constructed inside the try, so an exception from the constructor or from
                // IsInstalled is caught by the handler below.
                DmsTemplateInfo info = new DmsTemplateInfo();
                // A template that is not installed leaves SourceTemplate null. The next steps then
                // take the folder template path.
                _data.SourceTemplate = info.IsInstalled? info : null;
            } 
            catch (Exception e) 
            {
                // A failed detection is shown to the user, and the panel is still built with
                // SourceTemplate left unchanged.
                Utilities.DisplayMessage(this, "Getting Started Error", e.ToString());
            }
        }

        private void DataOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any controller property change is relayed, whatever its name; with no subscribers
            // nothing is raised.
            if (ValidationChanged != null) ValidationChanged(this, EventArgs.Empty);
        }


        /// <inheritdoc />
		public Control CreatePanel()
        {
            // The panel is its own control, so the wizard hosts this same instance.
            return this;
        }

        /// <inheritdoc />
        public void OnShown()
        {
            _owner.Title = Resources.WelcomeHeader;
            _owner.SubTitle = Resources.WelcomeSubTitle;
            _owner.TitleImage = null;
            // Records the Welcome step on the shared controller each time the page is shown.
            _owner.Controller.CurrentStep = WizardStep.Step.Welcome;
            _owner.PreviousButton.Visible = false;
        }

        /// <inheritdoc />
        public bool CanRevisit()
        {
            return true;
        }

        /// <inheritdoc />
        public bool CanMovePrev()
        {
            // As the first page, it cannot go back. This matches the Previous button hidden in
            // OnShown.
            return false;
        }

        /// <inheritdoc />
        public bool CanMoveNext(ref string text)
        {
            // Next is always allowed because one option is checked from construction, and the text
            // argument is left untouched.
            return true;
        }

        /// <inheritdoc />
        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            // Undoes the hiding done in OnShown, because later pages can go back.
            _owner.PreviousButton.Visible = true;
            // Unsubscribed on leaving this page, so controller changes made by later pages no
            // longer raise this panel's ValidationChanged.
            _data.PropertyChanged -= DataOnPropertyChanged;
            // A null SourceTemplate fails the type test. For example, a template that is not
            // installed gives null, then IsDms is false, and without opt-out the folder preview is
            // chosen.
            _data.IsDms = _data.SourceTemplate is DmsTemplateInfo;
            // Opting out goes to the client import page whether or not a DMS template was found.
            // IsDms is still set above for that case.
            if (_optOutOptionCheck.Checked)
            {
                nextPanel = new ImportClientPanel(_owner);
                // Set here as well as in the Click handler, so the opt-out choice is recorded even
                // if the handler did not write it.
                _data.WizardSkipped = true;
                    
            }
            else if (_data.SourceTemplate is DmsTemplateInfo)
            {
                _data.IsDms = true;
                nextPanel = new DmsTemplatePreview(_owner);
            }
            else
	        {
                _data.IsDms = false;
                nextPanel = new FolderTemplatePreview(_owner);
	        }
            return true;
        }

        /// <inheritdoc />
        public bool CanCancel()
        {
            return true;
        }

        /// <inheritdoc />
        public void OnCancel(CancelEventArgs e)
        {
            // Cancelling disposes this panel.
            Dispose();
        }

        private void continueOptionCheck_Checked(object sender, EventArgs e)
        {
            _optOutOptionCheck.Checked = false;
            // Click also fires when the already-checked button is clicked again; re-setting both
            // values then changes nothing.
            _data.WizardSkipped = false;
        }

        /// <summary>
        /// The two radio buttons sit in different parent panels, so Windows Forms does not make
        /// them exclusive. Each Click handler clears the other button and keeps WizardSkipped in
        /// step with the choice.
        /// </summary>
        private void optOutOptionCheck_Checked(object sender, EventArgs e)
        {
            _continueOptionCheck.Checked = false;
            _data.WizardSkipped = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Component-model resources are disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the nested layout. A header row holds the intro label, four rows each pair a
        /// small tip image with a feature line, and a prompt sits above two option rows. Each
        /// option row has a 75-pixel image column beside a text column with the radio button above
        /// its description. The radio Click events are wired here. Layout stays suspended until the
        /// end, so the sizes take effect together.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WelcomePanel));
            panel1 = new Panel();
            panel3 = new Panel();
            panel6 = new Panel();
            panel9 = new Panel();
            panel14 = new Panel();
            panel18 = new Panel();
            panel20 = new Panel();
            tableLayoutPanel7 = new TableLayoutPanel();
            panel25 = new Panel();
            _optOutOptionImage = new PictureBox();
            panel26 = new Panel();
            tableLayoutPanel8 = new TableLayoutPanel();
            panel27 = new Panel();
            _optOutOptionCheck = new RadioButton();
            panel28 = new Panel();
            label9 = new Label();
            panel19 = new Panel();
            tableLayoutPanel5 = new TableLayoutPanel();
            panel21 = new Panel();
            _continueOptionImage = new PictureBox();
            panel22 = new Panel();
            tableLayoutPanel6 = new TableLayoutPanel();
            panel23 = new Panel();
            _continueOptionCheck = new RadioButton();
            panel24 = new Panel();
            label8 = new Label();
            panel15 = new Panel();
            label5 = new Label();
            panel13 = new Panel();
            tableLayoutPanel4 = new TableLayoutPanel();
            _wizardTip4 = new PictureBox();
            panel17 = new Panel();
            label7 = new Label();
            panel12 = new Panel();
            tableLayoutPanel3 = new TableLayoutPanel();
            _wizardTip3 = new PictureBox();
            panel16 = new Panel();
            label6 = new Label();
            panel10 = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            _wizardTip2 = new PictureBox();
            panel11 = new Panel();
            label4 = new Label();
            panel7 = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            _wizardTip1 = new PictureBox();
            panel8 = new Panel();
            label3 = new Label();
            panel4 = new Panel();
            panel5 = new Panel();
            label2 = new Label();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            panel6.SuspendLayout();
            panel9.SuspendLayout();
            panel14.SuspendLayout();
            panel18.SuspendLayout();
            panel20.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            panel25.SuspendLayout();
            ((ISupportInitialize)_optOutOptionImage).BeginInit();
            panel26.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            panel27.SuspendLayout();
            panel28.SuspendLayout();
            panel19.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            panel21.SuspendLayout();
            ((ISupportInitialize)_continueOptionImage).BeginInit();
            panel22.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            panel23.SuspendLayout();
            panel24.SuspendLayout();
            panel15.SuspendLayout();
            panel13.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)_wizardTip4).BeginInit();
            panel17.SuspendLayout();
            panel12.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)_wizardTip3).BeginInit();
            panel16.SuspendLayout();
            panel10.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)_wizardTip2).BeginInit();
            panel11.SuspendLayout();
            panel7.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_wizardTip1).BeginInit();
            panel8.SuspendLayout();
            panel4.SuspendLayout();
            panel5.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(panel3);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 5, 0, 0);
            panel1.Size = new Size(727, 567);
            panel1.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.Controls.Add(panel6);
            panel3.Controls.Add(panel4);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 5);
            panel3.Name = "panel3";
            panel3.Size = new Size(727, 562);
            panel3.TabIndex = 1;
            // 
            // panel6
            // 
            panel6.Controls.Add(panel9);
            panel6.Controls.Add(panel7);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 38);
            panel6.Name = "panel6";
            panel6.Size = new Size(727, 524);
            panel6.TabIndex = 1;
            // 
            // panel9
            // 
            panel9.Controls.Add(panel14);
            panel9.Controls.Add(panel13);
            panel9.Controls.Add(panel12);
            panel9.Controls.Add(panel10);
            panel9.Dock = DockStyle.Fill;
            panel9.Location = new Point(0, 35);
            panel9.Name = "panel9";
            panel9.Size = new Size(727, 489);
            panel9.TabIndex = 2;
            // 
            // panel14
            // 
            panel14.Controls.Add(panel18);
            panel14.Controls.Add(panel15);
            panel14.Dock = DockStyle.Fill;
            panel14.Location = new Point(0, 105);
            panel14.Name = "panel14";
            panel14.Size = new Size(727, 384);
            panel14.TabIndex = 3;
            // 
            // panel18
            // 
            panel18.Controls.Add(panel20);
            panel18.Controls.Add(panel19);
            panel18.Dock = DockStyle.Fill;
            panel18.Location = new Point(0, 45);
            panel18.Name = "panel18";
            panel18.Size = new Size(727, 339);
            panel18.TabIndex = 1;
            // 
            // panel20
            // 
            panel20.Controls.Add(tableLayoutPanel7);
            panel20.Dock = DockStyle.Top;
            panel20.Location = new Point(0, 110);
            panel20.MaximumSize = new Size(0, 110);
            panel20.MinimumSize = new Size(0, 130);
            panel20.Name = "panel20";
            panel20.Size = new Size(727, 130);
            panel20.TabIndex = 1;
            // 
            // tableLayoutPanel7
            // 
            tableLayoutPanel7.ColumnCount = 2;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel7.Controls.Add(panel25, 0, 0);
            tableLayoutPanel7.Controls.Add(panel26, 1, 0);
            tableLayoutPanel7.Dock = DockStyle.Fill;
            tableLayoutPanel7.Location = new Point(0, 0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 1;
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel7.Size = new Size(727, 130);
            tableLayoutPanel7.TabIndex = 1;
            // 
            // panel25
            // 
            panel25.Controls.Add(_optOutOptionImage);
            panel25.Dock = DockStyle.Fill;
            panel25.Location = new Point(3, 3);
            panel25.Name = "panel25";
            panel25.Size = new Size(69, 124);
            panel25.TabIndex = 0;
            // 
            // _optOutOptionImage
            // 
            _optOutOptionImage.Dock = DockStyle.Fill;
            _optOutOptionImage.Location = new Point(0, 0);
            _optOutOptionImage.Name = "_optOutOptionImage";
            _optOutOptionImage.Padding = new Padding(0, 15, 0, 0);
            _optOutOptionImage.Size = new Size(69, 124);
            _optOutOptionImage.TabIndex = 0;
            _optOutOptionImage.TabStop = false;
            // 
            // panel26
            // 
            panel26.Controls.Add(tableLayoutPanel8);
            panel26.Dock = DockStyle.Fill;
            panel26.Location = new Point(78, 3);
            panel26.Name = "panel26";
            panel26.Size = new Size(646, 124);
            panel26.TabIndex = 1;
            // 
            // tableLayoutPanel8
            // 
            tableLayoutPanel8.ColumnCount = 1;
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel8.Controls.Add(panel27, 0, 0);
            tableLayoutPanel8.Controls.Add(panel28, 0, 1);
            tableLayoutPanel8.Dock = DockStyle.Fill;
            tableLayoutPanel8.Location = new Point(0, 0);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            tableLayoutPanel8.RowCount = 2;
            tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, 48F));
            tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel8.Size = new Size(646, 124);
            tableLayoutPanel8.TabIndex = 0;
            // 
            // panel27
            // 
            panel27.Controls.Add(_optOutOptionCheck);
            panel27.Dock = DockStyle.Fill;
            panel27.Location = new Point(3, 3);
            panel27.MaximumSize = new Size(0, 48);
            panel27.Name = "panel27";
            panel27.Size = new Size(640, 42);
            panel27.TabIndex = 0;
            // 
            // _optOutOptionCheck
            // 
            _optOutOptionCheck.AutoSize = true;
            _optOutOptionCheck.Dock = DockStyle.Bottom;
            _optOutOptionCheck.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            _optOutOptionCheck.Location = new Point(0, 22);
            _optOutOptionCheck.Name = "_optOutOptionCheck";
            _optOutOptionCheck.Size = new Size(640, 20);
            _optOutOptionCheck.TabIndex = 0;
            _optOutOptionCheck.TabStop = true;
            _optOutOptionCheck.Text = "Skip customization, use BelnoRen's default folder template. (Recommended for non-DMS Users)";
            _optOutOptionCheck.UseVisualStyleBackColor = true;
            _optOutOptionCheck.Click += optOutOptionCheck_Checked;
            // 
            // panel28
            // 
            panel28.Controls.Add(label9);
            panel28.Dock = DockStyle.Fill;
            panel28.Location = new Point(3, 51);
            panel28.Name = "panel28";
            panel28.Padding = new Padding(15, 0, 0, 0);
            panel28.Size = new Size(640, 70);
            panel28.TabIndex = 1;
            // 
            // label9
            // 
            label9.Dock = DockStyle.Fill;
            label9.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            label9.ForeColor = Color.Black;
            label9.Location = new Point(15, 0);
            label9.Name = "label9";
            label9.Size = new Size(625, 70);
            label9.TabIndex = 0;
            label9.Text = resources.GetString("label9.Text");
            // 
            // panel19
            // 
            panel19.Controls.Add(tableLayoutPanel5);
            panel19.Dock = DockStyle.Top;
            panel19.Location = new Point(0, 0);
            panel19.MaximumSize = new Size(0, 90);
            panel19.MinimumSize = new Size(0, 110);
            panel19.Name = "panel19";
            panel19.Size = new Size(727, 110);
            panel19.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.Controls.Add(panel21, 0, 0);
            tableLayoutPanel5.Controls.Add(panel22, 1, 0);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new Point(0, 0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 1;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.Size = new Size(727, 110);
            tableLayoutPanel5.TabIndex = 0;
            // 
            // panel21
            // 
            panel21.Controls.Add(_continueOptionImage);
            panel21.Dock = DockStyle.Fill;
            panel21.Location = new Point(3, 3);
            panel21.Name = "panel21";
            panel21.Size = new Size(69, 104);
            panel21.TabIndex = 0;
            // 
            // _continueOptionImage
            // 
            _continueOptionImage.Dock = DockStyle.Fill;
            _continueOptionImage.Location = new Point(0, 0);
            _continueOptionImage.Name = "_continueOptionImage";
            _continueOptionImage.Padding = new Padding(0, 15, 0, 0);
            _continueOptionImage.Size = new Size(69, 104);
            _continueOptionImage.TabIndex = 0;
            _continueOptionImage.TabStop = false;
            // 
            // panel22
            // 
            panel22.Controls.Add(tableLayoutPanel6);
            panel22.Dock = DockStyle.Fill;
            panel22.Location = new Point(78, 3);
            panel22.Name = "panel22";
            panel22.Size = new Size(646, 104);
            panel22.TabIndex = 1;
            // 
            // tableLayoutPanel6
            // 
            tableLayoutPanel6.ColumnCount = 1;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel6.Controls.Add(panel23, 0, 0);
            tableLayoutPanel6.Controls.Add(panel24, 0, 1);
            tableLayoutPanel6.Dock = DockStyle.Fill;
            tableLayoutPanel6.Location = new Point(0, 0);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 2;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tableLayoutPanel6.Size = new Size(646, 104);
            tableLayoutPanel6.TabIndex = 0;
            // 
            // panel23
            // 
            panel23.Controls.Add(_continueOptionCheck);
            panel23.Dock = DockStyle.Fill;
            panel23.Location = new Point(3, 3);
            panel23.Name = "panel23";
            panel23.Size = new Size(640, 46);
            panel23.TabIndex = 0;
            // 
            // _continueOptionCheck
            // 
            _continueOptionCheck.AutoSize = true;
            _continueOptionCheck.Dock = DockStyle.Bottom;
            _continueOptionCheck.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            _continueOptionCheck.Location = new Point(0, 26);
            _continueOptionCheck.Name = "_continueOptionCheck";
            _continueOptionCheck.Size = new Size(640, 20);
            _continueOptionCheck.TabIndex = 0;
            _continueOptionCheck.TabStop = true;
            _continueOptionCheck.Text = "Start up my custom folder template setup. (Recommended for DMS Users)";
            _continueOptionCheck.UseVisualStyleBackColor = true;
            _continueOptionCheck.Click += continueOptionCheck_Checked;
            // 
            // panel24
            // 
            panel24.Controls.Add(label8);
            panel24.Dock = DockStyle.Fill;
            panel24.Location = new Point(3, 55);
            panel24.Name = "panel24";
            panel24.Padding = new Padding(15, 0, 0, 0);
            panel24.Size = new Size(640, 46);
            panel24.TabIndex = 1;
            // 
            // label8
            // 
            label8.Dock = DockStyle.Fill;
            label8.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            label8.ForeColor = Color.Black;
            label8.Location = new Point(15, 0);
            label8.Name = "label8";
            label8.Size = new Size(625, 46);
            label8.TabIndex = 0;
            label8.Text = resources.GetString("label8.Text");
            // 
            // panel15
            // 
            panel15.Controls.Add(label5);
            panel15.Dock = DockStyle.Top;
            panel15.Location = new Point(0, 0);
            panel15.MaximumSize = new Size(0, 45);
            panel15.MinimumSize = new Size(0, 45);
            panel15.Name = "panel15";
            panel15.Padding = new Padding(0, 0, 0, 15);
            panel15.Size = new Size(727, 45);
            panel15.TabIndex = 0;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Bottom;
            label5.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            label5.Location = new Point(0, 14);
            label5.Name = "label5";
            label5.Size = new Size(340, 16);
            label5.TabIndex = 0;
            label5.Text = "Choose how you'd like to proceed below then click Next:";
            // 
            // panel13
            // 
            panel13.Controls.Add(tableLayoutPanel4);
            panel13.Dock = DockStyle.Top;
            panel13.Location = new Point(0, 70);
            panel13.MaximumSize = new Size(0, 35);
            panel13.MinimumSize = new Size(0, 35);
            panel13.Name = "panel13";
            panel13.Size = new Size(727, 35);
            panel13.TabIndex = 2;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(_wizardTip4, 0, 0);
            tableLayoutPanel4.Controls.Add(panel17, 1, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new Point(0, 0);
            tableLayoutPanel4.MaximumSize = new Size(0, 35);
            tableLayoutPanel4.MinimumSize = new Size(0, 35);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Size = new Size(727, 35);
            tableLayoutPanel4.TabIndex = 2;
            // 
            // _wizardTip4
            // 
            _wizardTip4.Location = new Point(3, 3);
            _wizardTip4.MinimumSize = new Size(12, 12);
            _wizardTip4.Name = "_wizardTip4";
            _wizardTip4.Padding = new Padding(0, 10, 0, 0);
            _wizardTip4.Size = new Size(12, 28);
            _wizardTip4.TabIndex = 0;
            _wizardTip4.TabStop = false;
            // 
            // panel17
            // 
            panel17.Controls.Add(label7);
            panel17.Dock = DockStyle.Fill;
            panel17.Location = new Point(18, 3);
            panel17.Name = "panel17";
            panel17.Size = new Size(706, 29);
            panel17.TabIndex = 1;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = DockStyle.Fill;
            label7.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            label7.Location = new Point(0, 0);
            label7.Name = "label7";
            label7.Padding = new Padding(5, 5, 0, 0);
            label7.Size = new Size(353, 21);
            label7.TabIndex = 0;
            label7.Text = "Prepares you for quick client importing and data migration";
            // 
            // panel12
            // 
            panel12.Controls.Add(tableLayoutPanel3);
            panel12.Dock = DockStyle.Top;
            panel12.Location = new Point(0, 35);
            panel12.MaximumSize = new Size(0, 35);
            panel12.MinimumSize = new Size(0, 35);
            panel12.Name = "panel12";
            panel12.Size = new Size(727, 35);
            panel12.TabIndex = 1;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(_wizardTip3, 0, 0);
            tableLayoutPanel3.Controls.Add(panel16, 1, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(0, 0);
            tableLayoutPanel3.MaximumSize = new Size(0, 35);
            tableLayoutPanel3.MinimumSize = new Size(0, 35);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new Size(727, 35);
            tableLayoutPanel3.TabIndex = 2;
            // 
            // _wizardTip3
            // 
            _wizardTip3.Location = new Point(3, 3);
            _wizardTip3.MinimumSize = new Size(12, 12);
            _wizardTip3.Name = "_wizardTip3";
            _wizardTip3.Padding = new Padding(0, 10, 0, 0);
            _wizardTip3.Size = new Size(12, 28);
            _wizardTip3.TabIndex = 0;
            _wizardTip3.TabStop = false;
            // 
            // panel16
            // 
            panel16.Controls.Add(label6);
            panel16.Dock = DockStyle.Fill;
            panel16.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            panel16.Location = new Point(18, 3);
            panel16.Name = "panel16";
            panel16.Size = new Size(706, 29);
            panel16.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            label6.Location = new Point(0, 0);
            label6.Name = "label6";
            label6.Padding = new Padding(5, 5, 0, 0);
            label6.Size = new Size(253, 21);
            label6.TabIndex = 0;
            label6.Text = "Secure && limit access to your documents";
            // 
            // panel10
            // 
            panel10.Controls.Add(tableLayoutPanel2);
            panel10.Dock = DockStyle.Top;
            panel10.Location = new Point(0, 0);
            panel10.MaximumSize = new Size(0, 35);
            panel10.MinimumSize = new Size(0, 35);
            panel10.Name = "panel10";
            panel10.Size = new Size(727, 35);
            panel10.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(_wizardTip2, 0, 0);
            tableLayoutPanel2.Controls.Add(panel11, 1, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(0, 0);
            tableLayoutPanel2.MaximumSize = new Size(0, 35);
            tableLayoutPanel2.MinimumSize = new Size(0, 35);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new Size(727, 35);
            tableLayoutPanel2.TabIndex = 1;
            // 
            // _wizardTip2
            // 
            _wizardTip2.Location = new Point(3, 3);
            _wizardTip2.MinimumSize = new Size(12, 12);
            _wizardTip2.Name = "_wizardTip2";
            _wizardTip2.Padding = new Padding(0, 10, 0, 0);
            _wizardTip2.Size = new Size(12, 28);
            _wizardTip2.TabIndex = 0;
            _wizardTip2.TabStop = false;
            // 
            // panel11
            // 
            panel11.Controls.Add(label4);
            panel11.Dock = DockStyle.Fill;
            panel11.Location = new Point(18, 3);
            panel11.Name = "panel11";
            panel11.Size = new Size(706, 29);
            panel11.TabIndex = 1;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            label4.Location = new Point(0, 0);
            label4.Name = "label4";
            label4.Padding = new Padding(5, 5, 0, 0);
            label4.Size = new Size(246, 21);
            label4.TabIndex = 0;
            label4.Text = "Automatically organize your documents";
            // 
            // panel7
            // 
            panel7.Controls.Add(tableLayoutPanel1);
            panel7.Dock = DockStyle.Top;
            panel7.Location = new Point(0, 0);
            panel7.MaximumSize = new Size(0, 35);
            panel7.MinimumSize = new Size(0, 35);
            panel7.Name = "panel7";
            panel7.Size = new Size(727, 35);
            panel7.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(_wizardTip1, 0, 0);
            tableLayoutPanel1.Controls.Add(panel8, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(727, 35);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // _wizardTip1
            // 
            _wizardTip1.Location = new Point(3, 3);
            _wizardTip1.MinimumSize = new Size(12, 12);
            _wizardTip1.Name = "_wizardTip1";
            _wizardTip1.Padding = new Padding(0, 10, 0, 0);
            _wizardTip1.Size = new Size(12, 28);
            _wizardTip1.TabIndex = 0;
            _wizardTip1.TabStop = false;
            // 
            // panel8
            // 
            panel8.Controls.Add(label3);
            panel8.Dock = DockStyle.Fill;
            panel8.Location = new Point(18, 3);
            panel8.Name = "panel8";
            panel8.Size = new Size(706, 29);
            panel8.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            label3.Location = new Point(0, 0);
            label3.Name = "label3";
            label3.Padding = new Padding(5, 5, 0, 0);
            label3.Size = new Size(332, 21);
            label3.TabIndex = 0;
            label3.Text = "Share specific folders and documents with your clients";
            // 
            // panel4
            // 
            panel4.Controls.Add(panel5);
            panel4.Dock = DockStyle.Top;
            panel4.Location = new Point(0, 0);
            panel4.MaximumSize = new Size(0, 38);
            panel4.Name = "panel4";
            panel4.Size = new Size(727, 38);
            panel4.TabIndex = 0;
            // 
            // panel5
            // 
            panel5.Controls.Add(label2);
            panel5.Dock = DockStyle.Bottom;
            panel5.Font = new Font("Microsoft Sans Serif", 9.25F);
            panel5.Location = new Point(0, -2);
            panel5.MaximumSize = new Size(0, 40);
            panel5.MinimumSize = new Size(0, 40);
            panel5.Name = "panel5";
            panel5.Padding = new Padding(0, 0, 0, 10);
            panel5.Size = new Size(727, 40);
            panel5.TabIndex = 0;
            // 
            // label2
            // 
            label2.Dock = DockStyle.Top;
            label2.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            label2.Location = new Point(0, 0);
            label2.MinimumSize = new Size(0, 38);
            label2.Name = "label2";
            label2.Size = new Size(727, 38);
            label2.TabIndex = 0;
            label2.Text = "This wizard will guide you through setting up your environment. Setup in BelnoRen starts with creating a custom folder template. Your template will make it easier for you to:\r\n";
            // 
            // WelcomePanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            Name = "WelcomePanel";
            Size = new Size(727, 567);
            panel1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel6.ResumeLayout(false);
            panel9.ResumeLayout(false);
            panel14.ResumeLayout(false);
            panel18.ResumeLayout(false);
            panel20.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            panel25.ResumeLayout(false);
            ((ISupportInitialize)_optOutOptionImage).EndInit();
            panel26.ResumeLayout(false);
            tableLayoutPanel8.ResumeLayout(false);
            panel27.ResumeLayout(false);
            panel27.PerformLayout();
            panel28.ResumeLayout(false);
            panel19.ResumeLayout(false);
            tableLayoutPanel5.ResumeLayout(false);
            panel21.ResumeLayout(false);
            ((ISupportInitialize)_continueOptionImage).EndInit();
            panel22.ResumeLayout(false);
            tableLayoutPanel6.ResumeLayout(false);
            panel23.ResumeLayout(false);
            panel23.PerformLayout();
            panel24.ResumeLayout(false);
            panel15.ResumeLayout(false);
            panel15.PerformLayout();
            panel13.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            ((ISupportInitialize)_wizardTip4).EndInit();
            panel17.ResumeLayout(false);
            panel17.PerformLayout();
            panel12.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            ((ISupportInitialize)_wizardTip3).EndInit();
            panel16.ResumeLayout(false);
            panel16.PerformLayout();
            panel10.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)_wizardTip2).EndInit();
            panel11.ResumeLayout(false);
            panel11.PerformLayout();
            panel7.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)_wizardTip1).EndInit();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel4.ResumeLayout(false);
            panel5.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
