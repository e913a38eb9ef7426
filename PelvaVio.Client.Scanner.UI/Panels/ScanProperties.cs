/*
 * Edits a document's Name and Description through a BindingSource. The text boxes are bound to
 * those two properties and limited to 128 and 512 characters. The parameterless constructor binds
 * to a new DocUpload.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.BusinessObjects;

using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.Scanner.UI.Panels
{
	class ScanProperties : UserControl
	{
		public ScanProperties()
			: this(DocUpload.New() )
		{
		}
		public ScanProperties(IDocument document)
			: base()
		{
			_document = document;
			InitializeComponent();

			// Set after InitializeComponent because that method creates _binding.
			_binding.DataSource = _document;
		}

		private IDocument _document;

		private IContainer components;

		private BindingSource _binding;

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
			this.components = new Container();
			this._binding = new BindingSource(this.components);
			Label label2 = new Label();
			Label label3 = new Label();
			TextBox txtName = new TextBox();
			TextBox txtDesc = new TextBox();
			HeaderLabel headerLabel1 = new HeaderLabel();
			((ISupportInitialize)(this._binding)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(3, 34);
			label2.Name = "label2";
			label2.Size = new Size(38, 13);
			label2.TabIndex = 1;
			label2.Text = "Name:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(3, 63);
			label3.Name = "label3";
			label3.Size = new Size(63, 13);
			label3.TabIndex = 3;
			label3.Text = "Description:";
			// 
			// txtName
			// 
			txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtName.DataBindings.Add(new Binding("Text", this._binding, "Name", true));
			txtName.Location = new Point(79, 31);
			txtName.Name = "txtName";
			txtName.Size = new Size(248, 20);
			txtName.MaxLength = 128;
			txtName.TabIndex = 2;
			// 
			// txtDesc
			// 
			txtDesc.AcceptsReturn = true;
			txtDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtDesc.DataBindings.Add(new Binding("Text", this._binding, "Description", true));
			txtDesc.Location = new Point(79, 60);
			txtDesc.Multiline = false;
			txtDesc.WordWrap = true;
			txtDesc.Name = "txtDesc";
			txtDesc.Size = new Size(248, 86);
			txtDesc.MaxLength = 512;
			txtDesc.TabIndex = 4;
			// 
			// headerLabel1
			// 
			headerLabel1.Dock = DockStyle.Top;
			headerLabel1.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
			headerLabel1.ForeColor = Color.FromArgb(51, 51, 153);
			headerLabel1.Location = new Point(0, 0);
			headerLabel1.MaximumSize = new Size(99999, 24);
			headerLabel1.MinimumSize = new Size(5, 24);
			headerLabel1.Name = "headerLabel1";
			headerLabel1.Padding = new Padding(2);
			headerLabel1.Size = new Size(338, 24);
			headerLabel1.TabIndex = 0;
			headerLabel1.Text = "Properties";
			headerLabel1.TextAlign = ContentAlignment.BottomLeft;
			// 
			// ScanProperties
			// 
			this.Controls.Add(headerLabel1);
			this.Controls.Add(txtDesc);
			this.Controls.Add(txtName);
			this.Controls.Add(label3);
			this.Controls.Add(label2);
			this.MinimumSize = new Size(250, 140);
			this.Name = "ScanProperties";
			this.Size = new Size(338, 157);
			((ISupportInitialize)(this._binding)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
