/*
 * Dialog that asks for a vault and a folder name, both bound through a BindingSource to a
 * ContextBinding, and enables Accept whenever that object reports IsValid after a property change.
 * The two-argument constructor wires the bindings, sorts and loads the vault names and handles the
 * single-vault and no-vault cases. After the dialog closes, callers read the choices through
 * LocationName and FolderName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Controls;
using PelvaVio.Client.SDK.Dialogs.Objects;

namespace PelvaVio.Client.SDK.Dialogs
{
	public class ProvisionCompany : DialogBox
	{
		readonly ContextBinding _object;
		private BindingSource _binding;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private ComboBox vaultComboBox;
        private Label nameTextBox;
        private Label label3;
        private TextBox folderName;
        private Label label7;
		public ProvisionCompany()
			: base(DialogHeaderStyle.Default, DialogFooterStyle.AcceptCancel)
		{
			HeaderImage = Artwork.ClientArtwork.folder_add_48;
			TitleText = Resources.ProvisionCompany;
			SubTitleText = Resources.ProvisionCompanySubtitleText;
			InitializeComponent();
		}

        /// <summary>
        /// Folder name and vault selection are bound to a ContextBinding, and every property change
        /// on it re-evaluates whether Accept is enabled.
        /// </summary>
        public ProvisionCompany(string defaultTitle, IEnumerable<string> locations) : this()
		{ 
			_object = new ContextBinding(defaultTitle);
			_object.PropertyChanged += AppContext_PropertyChanged;

            // This is a Label, so the default title is only shown and cannot be edited here.
            nameTextBox.Text = defaultTitle;

			// InitializeComponent here never creates a container, so one is made now to own the
			// BindingSource and let Dispose release it.
			if (components == null)
			{
				components = new System.ComponentModel.Container();
			}

			_binding = new BindingSource(components);
            _binding.DataSource = _object;

            // The handler is attached before the list is assigned, so selection changes made below
            // also update Location.
            vaultComboBox.SelectedIndexChanged += vaultComboBox_SelectedIndexChanged;

            // With the default update mode, typed text reaches Name when the text box validates,
            // not on every keystroke.
            folderName.DataBindings.Add(new System.Windows.Forms.Binding("Text", _binding, "Name", true));
            vaultComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", _binding, "Location", true));

            // The locations are copied before sorting so the caller's sequence is not reordered.
            var list = new List<string>(locations);
	        // Sorting uses the default string comparer, which is culture-sensitive; for example
	        // "West", "East" becomes "East", "West".
	        list.Sort();
            // Assigning DataSource can select the first item and raise SelectedIndexChanged, which
            // is why the selection is set explicitly right after.
            vaultComboBox.DataSource = list;
            // A single vault is preselected. With several, nothing is chosen, so the user must
            // pick one.
            if(vaultComboBox.Items.Count == 1)
                vaultComboBox.SelectedIndex = 0;
            else
                vaultComboBox.SelectedIndex = -1;

            // With exactly one vault, that vault is preselected and the list is locked; the user
            // can change it only when there are two or more.
            vaultComboBox.Enabled = vaultComboBox.Items.Count > 1;

            // With no vault, a warning banner is docked at the top, and the body and Accept are
            // disabled, so the dialog can only be cancelled.
            if (vaultComboBox.Items.Count == 0)
            {
                var bw = new BannerWarning();
                bw.Text = Resources.NoCompany;
                bw.Description = Resources.NoCompanyDesc;
                bw.Dock = DockStyle.Top;
                Controls.Add(bw);
                // Docked controls are laid out from the back of the z-order, so this index decides
                // where the banner docks relative to the other docked parts of the dialog.
                Controls.SetChildIndex(bw, 1);
                vaultComboBox.Enabled = false;
                DialogBody.Enabled = false;
                AcceptButton.Enabled = false;
            }
        }

        /// <summary>
        /// With no selection, SelectedItem is null and Location becomes null.
        /// </summary>
        void vaultComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (vaultComboBox.SelectedIndex < vaultComboBox.Items.Count)
            {
                _object.Location = vaultComboBox.SelectedItem as string;
            }
        }

        /// <summary>
        /// Null until a vault is selected.
        /// </summary>
        public string LocationName
		{
			get { return _object.Location; }
		}

		public string FolderName
		{
			get { return _object.Name; }
		}

		void AppContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			AcceptButton.Enabled = _object.IsValid;
		}

		protected override string SpecificHelpTopic
		{
			get { return Resources.AddCompanyHelpTopic; }
		}

		/// <summary>
		/// This also releases the BindingSource that the constructor placed in components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.Label();
            this.vaultComboBox = new System.Windows.Forms.ComboBox();
            this.folderName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            PelvaVio.Client.SDK.Dialogs.Controls.HeaderLabel headerLabel1 = new PelvaVio.Client.SDK.Dialogs.Controls.HeaderLabel();
            this.DialogBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Controls.Add(this.folderName);
            this.DialogBody.Controls.Add(this.label7);
            this.DialogBody.Controls.Add(this.vaultComboBox);
            this.DialogBody.Controls.Add(this.nameTextBox);
            this.DialogBody.Controls.Add(this.label3);
            this.DialogBody.Controls.Add(this.label1);
            this.DialogBody.Controls.Add(headerLabel1);
            this.DialogBody.MinimumSize = new System.Drawing.Size(413, 203);
            this.DialogBody.Padding = new System.Windows.Forms.Padding(3);
            this.DialogBody.Size = new System.Drawing.Size(438, 203);
            // 
            // headerLabel1
            // 
            headerLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            headerLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headerLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            headerLabel1.Location = new System.Drawing.Point(3, 3);
            headerLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
            headerLabel1.MinimumSize = new System.Drawing.Size(5, 24);
            headerLabel1.Name = "headerLabel1";
            headerLabel1.Padding = new System.Windows.Forms.Padding(2);
            headerLabel1.Size = new System.Drawing.Size(424, 24);
            headerLabel1.TabIndex = 0;
            headerLabel1.TabStop = false;
            headerLabel1.Text = "Create BelnoRen Storage";
            headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Add to Vault:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new System.Drawing.Point(57, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Company File:";
            this.label3.Visible = false;
            // 
            // nameTextBox
            // 
            this.nameTextBox.AutoSize = true;
            this.nameTextBox.Location = new System.Drawing.Point(162, 51);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(121, 13);
            this.nameTextBox.TabIndex = 1;
            this.nameTextBox.Text = "This is a company name";
            // 
            // vaultComboBox
            // 
            this.vaultComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vaultComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vaultComboBox.FormattingEnabled = true;
            this.vaultComboBox.Location = new System.Drawing.Point(165, 87);
            this.vaultComboBox.Name = "vaultComboBox";
            this.vaultComboBox.Size = new System.Drawing.Size(208, 21);
            this.vaultComboBox.TabIndex = 3;
            // 
            // folderName
            // 
            this.folderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.folderName.Location = new System.Drawing.Point(165, 132);
            this.folderName.MaxLength = 45;
            this.folderName.Name = "folderName";
            this.folderName.Size = new System.Drawing.Size(208, 20);
            this.folderName.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(57, 135);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Folder Name:";
            // 
            // ProvisionCompany
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 303);
            this.MinimumSize = new System.Drawing.Size(421, 330);
            this.Name = "ProvisionCompany";
            this.DialogBody.ResumeLayout(false);
            this.DialogBody.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
