/*
 * A panel for each company's automatic backup settings. The contexts are shown in a sorted list
 * box. Selecting one points a BindingSource at it, so the checkbox and number box edit its
 * BackupsOn and BackupTimes properties directly. With no selection the controls are disabled and
 * bound only to the IApplicationContext type. Edits stay on the context objects, and saving them
 * is up to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Toolbar.UI.Panels
{
	public class BackupOptions : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox _items;
		private System.Windows.Forms.CheckBox _autoBkUp;
		private System.Windows.Forms.NumericUpDown _numBkUp;
		private System.Windows.Forms.Label _numBkUpLbl;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.BindingSource _binding;

		public BackupOptions()
		{
			InitializeComponent();
		}

		public BackupOptions(IApplicationContext[] databases)
			: this()
		{
			foreach (IApplicationContext db in databases)
				_items.Items.Add(new QBDatabaseOptions(db));
			// No item is selected right after filling, so this call starts the controls disabled
			// and bound to the type.
			_items_SelectedIndexChanged(this, EventArgs.Empty);
		}

		private void _items_SelectedIndexChanged(object sender, EventArgs e)
		{
			QBDatabaseOptions db = _items.SelectedItem as QBDatabaseOptions;
			_autoBkUp.Enabled = _numBkUp.Enabled = _numBkUpLbl.Enabled = (db != null);
			if (db == null)
				_binding.DataSource = typeof(IApplicationContext);
			else
				_binding.DataSource = db.Database;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// The number box allows 1 to 9999 and starts at 1. The list box is sorted by each entry's
		/// ToString text.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this._items = new System.Windows.Forms.ListBox();
			this._autoBkUp = new System.Windows.Forms.CheckBox();
			this._binding = new System.Windows.Forms.BindingSource(this.components);
			this._numBkUp = new System.Windows.Forms.NumericUpDown();
			this._numBkUpLbl = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this._binding)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._numBkUp)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(392, 30);
			this.label1.TabIndex = 0;
			this.label1.Text = "BelnoRen helps you make consistent backups of your important company data.  Select a company and specify when you want to perform the automatic backup. ";
			// 
			// _items
			// 
			this._items.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._items.FormattingEnabled = true;
			this._items.Location = new System.Drawing.Point(6, 19);
			this._items.Name = "_items";
			this._items.ScrollAlwaysVisible = true;
			this._items.Size = new System.Drawing.Size(380, 56);
			this._items.Sorted = true;
			this._items.TabIndex = 1;
			this._items.SelectedIndexChanged += new System.EventHandler(this._items_SelectedIndexChanged);
			// 
			// _autoBkUp
			// 
			this._autoBkUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._autoBkUp.AutoSize = true;
			this._autoBkUp.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this._binding, "BackupsOn", true));
			this._autoBkUp.Location = new System.Drawing.Point(7, 85);
			this._autoBkUp.Name = "_autoBkUp";
			this._autoBkUp.Size = new System.Drawing.Size(141, 17);
			this._autoBkUp.TabIndex = 2;
			this._autoBkUp.Text = "Automatic backup every";
			this._autoBkUp.UseVisualStyleBackColor = true;
			// 
			// _binding
			// 
			this._binding.DataSource = typeof(IApplicationContext);
			// 
			// _numBkUp
			// 
			this._numBkUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._numBkUp.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._binding, "BackupTimes", true));
			this._numBkUp.Location = new System.Drawing.Point(154, 84);
			this._numBkUp.Maximum = new decimal(new int[] {
				9999,
				0,
				0,
				0});
			this._numBkUp.Minimum = new decimal(new int[] {
				1,
				0,
				0,
				0});
			this._numBkUp.Name = "_numBkUp";
			this._numBkUp.Size = new System.Drawing.Size(55, 20);
			this._numBkUp.TabIndex = 3;
			this._numBkUp.Value = new decimal(new int[] {
				1,
				0,
				0,
				0});
			// 
			// _numBkUpLbl
			// 
			this._numBkUpLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._numBkUpLbl.AutoSize = true;
			this._numBkUpLbl.Location = new System.Drawing.Point(215, 86);
			this._numBkUpLbl.Name = "_numBkUpLbl";
			this._numBkUpLbl.Size = new System.Drawing.Size(137, 13);
			this._numBkUpLbl.TabIndex = 4;
			this._numBkUpLbl.Text = "times company file is closed";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._items);
			this.groupBox1.Controls.Add(this._numBkUpLbl);
			this.groupBox1.Controls.Add(this._autoBkUp);
			this.groupBox1.Controls.Add(this._numBkUp);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(10, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 114);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Company Backup";
			// 
			// BackupOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Name = "BackupOptions";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Size = new System.Drawing.Size(412, 164);
			((System.ComponentModel.ISupportInitialize)(this._binding)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._numBkUp)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Class: QBDatabaseOptions

		/// <summary>
		/// Wraps a context so the list box displays and sorts it by Name.
		/// </summary>
		private class QBDatabaseOptions
		{
			public readonly IApplicationContext Database;
			public QBDatabaseOptions(IApplicationContext db)
			{
				this.Database = db;
			}

			public override string ToString()
			{
				return Database.Name;
			}
		}
		#endregion
	}
}
