/*
 * Shows a title label in a fixed 28-pixel strip, with a body label filling the area below it; the
 * constructor replaces the placeholder texts with the given title and text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Controls
{
    public class BelnoRenTipBox : UserControl
    {
        private IContainer components;
        private Panel _titlePanel;
        private Panel _tipPanel;
        private Label _tipTitle;
        private Label _tipText;

        public BelnoRenTipBox(string title, string text)
        {
            InitializeComponent();
            _tipTitle.Text = title;
            _tipText.Text = text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _titlePanel = new Panel();
            _tipTitle = new Label();
            _tipPanel = new Panel();
            _tipText = new Label();
            _titlePanel.SuspendLayout();
            _tipPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _titlePanel
            // 
            _titlePanel.Controls.Add(_tipTitle);
            _titlePanel.Dock = DockStyle.Top;
            _titlePanel.Location = new Point(6, 6);
            _titlePanel.MaximumSize = new Size(0, 28);
            _titlePanel.MinimumSize = new Size(0, 28);
            _titlePanel.Name = "_titlePanel";
            _titlePanel.Size = new Size(315, 28);
            _titlePanel.TabIndex = 0;
            // 
            // _tipTitle
            // 
            _tipTitle.Dock = DockStyle.Fill;
            _tipTitle.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel);
            _tipTitle.ForeColor = Color.FromArgb(51, 51, 153);
            _tipTitle.Location = new Point(0, 0);
            _tipTitle.Name = "_tipTitle";
            _tipTitle.Size = new Size(315, 28);
            _tipTitle.TabIndex = 0;
            _tipTitle.Text = "_tipTitle";
            // 
            // _tipPanel
            // 
            _tipPanel.Controls.Add(_tipText);
            _tipPanel.Dock = DockStyle.Fill;
            _tipPanel.Location = new Point(6, 34);
            _tipPanel.Name = "_tipPanel";
            _tipPanel.Size = new Size(315, 86);
            _tipPanel.TabIndex = 1;
            // 
            // _tipText
            // 
            _tipText.Dock = DockStyle.Fill;
            _tipText.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            _tipText.Location = new Point(0, 0);
            _tipText.Name = "_tipText";
            _tipText.Size = new Size(315, 86);
            _tipText.TabIndex = 0;
            _tipText.Text = "_tipText";
            // 
            // BelnoRenTipBox
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_tipPanel);
            Controls.Add(_titlePanel);
            Name = "BelnoRenTipBox";
            Padding = new Padding(6);
            Size = new Size(327, 126);
            _titlePanel.ResumeLayout(false);
            _tipPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
