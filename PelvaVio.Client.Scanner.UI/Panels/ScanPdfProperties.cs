/*
 * Edits the name and description of a scanned PDF. Setting Context fills both boxes from the task,
 * falling back to its automatic title and description. Any text change sets the modified flag. The
 * name box suggests names loaded at construction from the user configuration value "AutoComplete"
 * under Options/ScanToPdf. SerializeAutoCompleteSource adds the current name and writes the list
 * back as one newline-joined string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Scanner.UI.Panels
{
	/// <summary>
	/// Name and description of the PDF that the Scan to PDF window saves. The name box offers the
	/// names saved before (kept in the user configuration by SerializeAutoCompleteSource).
	/// </summary>
	class ScanPdfProperties : UserControl
	{
		/// <summary>
		/// Size cap on the stored name list. With 50 names stored, adding a new one drops the last,
		/// oldest entry.
		/// </summary>
		private const int MaxAutoCompleteNames = 50;

		private ScanDocumentTaskContext _context;
		private TextBox txtName;
		private TextBox txtDesc;
		private IContainer components;
		/// <summary>
		/// Set by any TextChanged on either box, including changes made by code. The Context setter
		/// clears it.
		/// </summary>
		private bool _isModified;

		public ScanPdfProperties()
		{
			InitializeComponent();
			// Skipped in the designer. A configuration failure is only logged and leaves the box
			// with no suggestions.
			LoadAutoCompleteSource();

			txtName.TextChanged += delegate { _isModified = true; };
			txtDesc.TextChanged += delegate { _isModified = true; };
		}

		/// <summary>
		/// The task whose document is described; setting it shows the task's name and description,
		/// or its automatic ones when none are given, and clears IsModified.
		/// </summary>
		public ScanDocumentTaskContext Context
		{
			get { return _context; }
			set
			{
				_context = value;
				if (_context != null)
				{
					// An empty or null Name falls back to AutoTitle, and to an empty string if
					// that is null too. Description follows the same rule.
					txtName.Text = string.IsNullOrEmpty(_context.Name) ? _context.AutoTitle ?? string.Empty : _context.Name;
					txtDesc.Text = string.IsNullOrEmpty(_context.Description) ? _context.AutoDescription ?? string.Empty : _context.Description;
				}
				// Cleared after the text assignments, because those assignments raise TextChanged
				// and set the flag. A null context also clears the flag but leaves the old text in
				// place.
				_isModified = false;
			}
		}

		public string FileName
		{
			get { return txtName.Text; }
		}

		public string Description
		{
			get { return txtDesc.Text; }
		}

		/// <summary>
		/// True once the user changed the name or the description.
		/// </summary>
		public bool IsModified
		{
			get { return _isModified; }
		}

		/// <summary>
		/// Adds the current name to the names offered by the name box and stores the list in the
		/// user configuration, newest first.
		/// </summary>
		public void SerializeAutoCompleteSource()
		{
			// Blank or whitespace-only names are not stored.
			string name = FileName.Trim();
			if (name.Length == 0)
				return;

			AutoCompleteStringCollection names = txtName.AutoCompleteCustomSource;
			// Walks backwards so RemoveAt does not skip entries. Matching ignores case: with
			// ["Scan", "Invoice"] and the name "invoice", the list becomes ["invoice", "Scan"].
			for (int i = names.Count - 1; i >= 0; i--)
			{
				if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
					names.RemoveAt(i);
			}
			names.Insert(0, name);
			while (names.Count > MaxAutoCompleteNames)
				names.RemoveAt(names.Count - 1);

			string[] list = new string[names.Count];
			names.CopyTo(list, 0);
			try
			{
				IConfigurationManager cfg = ServiceManager.Get<IConfigurationManager>();
				// Stored as one newline-joined string. LoadAutoCompleteSource splits it on '\n'
				// and drops empty entries.
				cfg.SetUserProperty(SettingsPath(cfg), new PropertyItem("AutoComplete", string.Join("\n", list)));
			}
			catch (Exception ex)
			{
				// A failed write is only logged. The in-memory list has already changed, so the
				// name is still suggested for as long as this control lives.
				LogManager.GetLogger().Warn(ex);
			}
		}

		private void LoadAutoCompleteSource()
		{
			// In the designer there is no configuration service to ask, so loading is skipped.
			if (DesignMode)
				return;
			try
			{
				IConfigurationManager cfg = ServiceManager.Get<IConfigurationManager>();
				IPropertyItem prop = cfg.GetUserProperty(SettingsPath(cfg), "AutoComplete");
				if (prop != null && !string.IsNullOrEmpty(prop.Value))
					txtName.AutoCompleteCustomSource.AddRange(prop.Value.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception ex)
			{
				LogManager.GetLogger().Warn(ex);
			}
		}

		private static string SettingsPath(IConfigurationManager cfg)
		{
			// Ends with the separator. If PathChar is '/', the result is "Options/ScanToPdf/".
			return "Options" + cfg.PathChar + "ScanToPdf" + cfg.PathChar;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The name allows 128 characters and suggests from the custom list. The description is
		/// multiline, takes Enter, and allows 512 characters.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			Label label2 = new Label();
			Label label3 = new Label();
			this.txtName = new TextBox();
			this.txtDesc = new TextBox();
			HeaderLabel headerLabel1 = new HeaderLabel();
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
			txtName.Location = new Point(79, 31);
			txtName.Name = "txtName";
			txtName.Size = new Size(208, 20);
			txtName.MaxLength = 128;
			txtName.TabIndex = 2;
			txtName.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtName.AutoCompleteSource = AutoCompleteSource.CustomSource;
			// 
			// txtDesc
			// 
			txtDesc.AcceptsReturn = true;
			txtDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtDesc.Location = new Point(79, 60);
			txtDesc.Multiline = true;
			txtDesc.WordWrap = true;
			txtDesc.Name = "txtDesc";
			txtDesc.Size = new Size(208, 66);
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
			headerLabel1.Size = new Size(300, 24);
			headerLabel1.TabIndex = 0;
			headerLabel1.Text = "Properties";
			headerLabel1.TextAlign = ContentAlignment.BottomLeft;
			// 
			// ScanPdfProperties
			// 
			this.Controls.Add(headerLabel1);
			this.Controls.Add(txtDesc);
			this.Controls.Add(txtName);
			this.Controls.Add(label3);
			this.Controls.Add(label2);
			this.MinimumSize = new Size(250, 140);
			this.Name = "ScanPdfProperties";
			this.Size = new Size(300, 140);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
