/*
 * Builds a tabbed settings dialog from the option items of a ChangeOptionsTask. An
 * OptionsItemManager groups the items into tabs and sections, and each item constructs its own
 * control against the shared OptionsConfig. The dialog remembers which control each item made.
 * Accept asks every item to commit its control back into that config and closes with OK only after
 * all commits succeed. The Accept button's enabled state follows the config's IsValid through
 * PropertyChanged until the form closes.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Artwork;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.Interfaces.OptionItems;
using PelvaVio.Core;

namespace PelvaVio.Client.Misc.UI.Dialogs
{
	public class OptionsDlg : DialogBox
	{
        private ChangeOptionsTask _context;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl _tabs;

        Dictionary<IOptionsDlgItem, Control> _dlgItems = new Dictionary<IOptionsDlgItem, Control>();

       	public OptionsDlg(ChangeOptionsTask context)
			: base(PelvaVio.Client.Common.UI.Dialogs.DialogHeaderStyle.Plain, 
                   PelvaVio.Client.Common.UI.Dialogs.DialogFooterStyle.CancelOnly)
		{
            _context = context;

			InitializeComponent();

			HeaderImage           = ClientArtwork.options_48;
			TitleText             = context.ContextTitle;
			SubTitleText          = context.ContextSubTitle;
            // With DialogResult set to None, clicking Accept does not close the form on its own;
            // AcceptButton_Click sets OK only after every commit succeeds.
            AcceptButton.DialogResult = DialogResult.None;
            AcceptButton.Click       += new EventHandler(AcceptButton_Click);
            AcceptButton.Enabled      = _context.Config.IsValid;

            // This subscription is removed in OptionsDlg_FormClosed.
            _context.Config.PropertyChanged += new PropertyChangedEventHandler(Config_PropertyChanged);
            this.FormClosed                 += new FormClosedEventHandler(OptionsDlg_FormClosed);

            OptionsItemManager opts = new OptionsItemManager(_context.Items);
            foreach(string tabName in opts.TabNames)
            {
                // the default configurations have content not docked, thus:
                Control dockMe = null;
                TabPage tab = new TabPage(tabName);
                tab.BackColor = this.BackColor;

                foreach(string secName in opts.SectionsByTab(tabName))
                {
                    // place section name for section across top
                    HeaderLabel secTitle = new HeaderLabel();
                    secTitle.Text = secName;
                    secTitle.Dock = DockStyle.Top;
                    tab.Controls.Add(secTitle);
                    // Index 0 brings the newest control to the front. Docking lays out from the
                    // back, so the controls stack top to bottom in the order they were added.
                    tab.Controls.SetChildIndex(secTitle, 0);
                    // now each option panel of the section
                    foreach(IOptionsDlgItem item in opts.SectionPanels(tabName, secName) )
                    {
                        Control option = item.Construct(_context.Config);
                        dockMe = option;
                        // The dictionary is keyed by item, so adding the same item twice throws
                        // ArgumentException.
                        _dlgItems.Add(item, option);
                        option.BackColor = Color.Transparent;
                        option.Dock = DockStyle.Top;
                        tab.Controls.Add(option);
                        tab.Controls.SetChildIndex(option, 0);
                    }
                }
                // The last panel added on the tab is switched to Fill and takes the remaining
                // height below the panels docked to the top.
                dockMe.Dock = DockStyle.Fill;
                _tabs.TabPages.Add(tab);
            }
        }

        void AcceptButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits stop at the first exception. Items already committed keep their changes
                // in the config, the error is shown in a message box and the dialog stays open.
                foreach(KeyValuePair<IOptionsDlgItem, Control> kvp in _dlgItems)
                {
                    kvp.Key.CommitChanges(_context.Config, kvp.Value);
                }
                DialogResult = DialogResult.OK;
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, TitleText, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void OptionsDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in the constructor.
            _context.Config.PropertyChanged -= new PropertyChangedEventHandler(Config_PropertyChanged);
        }

        void Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AcceptButton.Enabled = _context.Config.IsValid;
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
            this._tabs = new System.Windows.Forms.TabControl();
            this.DialogBody.SuspendLayout();
            this.SuspendLayout();
            //
            // DialogBody
            //
            this.DialogBody.Controls.Add(this._tabs);
            this.DialogBody.Padding = new System.Windows.Forms.Padding(0);
            this.DialogBody.Size = new System.Drawing.Size(504, 312);
            //
            // _tabs
            //
            this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabs.Location = new System.Drawing.Point(0, 0);
            this._tabs.Name = "_tabs";
            this._tabs.SelectedIndex = 0;
            this._tabs.Size = new System.Drawing.Size(504, 312);
            this._tabs.TabIndex = 0;
            //
            // OptionsDlg
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 412);
            this.MinimumSize = new System.Drawing.Size(450, 333);
            this.Name = "OptionsDlg";
            this.Text = "User Settings - BelnoRen";
            this.DialogBody.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
