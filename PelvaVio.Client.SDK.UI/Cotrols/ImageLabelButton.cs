/*
 * A fixed 50x80 transparent control that stacks an image button above a text label and raises the
 * image's clicks as its own Click event. Exceptions from those click handlers go to the shared
 * error handler. Label and tooltip text can only be set, not read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Dialogs.Controls;
using PelvaVio.Core;

namespace PelvaVio.Client.SDK.UI.Cotrols
{
    public class ImageLabelButton : UserControl
    {
        /// <summary>
        /// Null until Enabled is first set, then holds the last assigned value.
        /// </summary>
        private bool? _isEnabled;

        public ImageLabelButton()
        {
            InitializeComponent();
        }

        private void Image_Click(object sender, EventArgs e)
        {
            try
            {
                // Click handlers on this control run inside OnClick, so their exceptions are
                // caught here.
                OnClick(e);
            }
            catch (Exception exception)
            {
                ExceptionHandling.Instance.OnError(exception);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Label
        {
            // A null value becomes an empty string.
            set { _label.Text = value ?? String.Empty; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ToolTipText
        {
            set { _toolTip.SetToolTip(this, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool Enabled
        {
            get
            {
                // Before any set, this falls back to the inherited value, which is also false
                // under a disabled parent.
                if (!(_isEnabled.HasValue))
                    return base.Enabled;
                return _isEnabled.Value;
            }
            set
            {
                _isEnabled = value;
                base.Enabled = value;
            }
        }

        public void SetImages(Image normal, Image down, Image hover, Image disabled)
        {
            _image.SetImages(normal, down, hover, disabled);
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
            components = new System.ComponentModel.Container();
            _image = new ImageButton();
            _label = new System.Windows.Forms.Label();
            _toolTip = new System.Windows.Forms.ToolTip(components);
            SuspendLayout();
            // 
            // _image
            // 
            _image.BackColor = Color.Transparent;
            _image.BackgroundImageLayout = ImageLayout.Center;
            _image.DialogResult = DialogResult.None;
            _image.Dock = DockStyle.Top;
            _image.Location = new System.Drawing.Point(1, 1);
            _image.Name = "_image";
            _image.Click += new EventHandler(Image_Click);
            _image.Size = new System.Drawing.Size(48, 48);
            _image.TabIndex = 0;
            _image.TabStop = false;
            // 
            // _label
            // 
            _label.BackColor = Color.Transparent;
            _label.Dock = DockStyle.Top;
            _label.Font = new Font("Microsoft Sans Serif", 8.25F);
            _label.ForeColor = SystemColors.ActiveCaptionText;
            _label.Location = new System.Drawing.Point(1, 49);
            _label.Margin = new System.Windows.Forms.Padding(3);
            _label.Name = "_label";
            _label.Size = new System.Drawing.Size(48, 30);
            _label.TabIndex = 1;
            _label.Text = "- - -";
            _label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // this
            // 
            this.BackColor = Color.Transparent;
            Controls.Add(_label);
            Controls.Add(_image);
            MaximumSize = new Size(50, 80);
            MinimumSize = new Size(50, 80);
            Name = "ImageLabelButton";
            Padding = new Padding(1);
            Size = new System.Drawing.Size(50, 80);
            ResumeLayout(false);
        }

        private ImageButton _image;
        private System.Windows.Forms.Label _label;
        private System.Windows.Forms.ToolTip _toolTip;
        private System.ComponentModel.IContainer components;
    }
}
