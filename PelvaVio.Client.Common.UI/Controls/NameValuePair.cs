namespace PelvaVio.Client.Common.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A label and a text box on one line: the label names the field, the text box holds its value.
    /// Value can be data-bound (ValueChanged tells the binding when the user edits it).
    /// </summary>
    public class NameValuePair : UserControl
    {
        private readonly Label _label;
        private readonly TextBox _value;

        public event EventHandler ValueChanged;

        public NameValuePair()
        {
            _label = new Label { Dock = DockStyle.Left, Width = 100, TextAlign = ContentAlignment.MiddleLeft, UseMnemonic = false };
            _value = new TextBox { Dock = DockStyle.Fill };
            _value.TextChanged += delegate { if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); };
            Controls.Add(_value);
            Controls.Add(_label);
            Size = new Size(340, 22);
        }

        public string Label
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        [Bindable(true)]
        public string Value
        {
            get { return _value.Text; }
            set { _value.Text = value ?? string.Empty; }
        }

        /// <summary>Width of the label in pixels.</summary>
        public int LabelSize
        {
            get { return _label.Width; }
            set { _label.Width = value; }
        }

        public bool ReadOnly
        {
            get { return _value.ReadOnly; }
            set { _value.ReadOnly = value; }
        }

        /// <summary>The text box that holds the value.</summary>
        public Control ValueControl
        {
            get { return _value; }
        }

        /// <summary>Ends an edit: the value is shown read-only again.</summary>
        public void CancelEdit()
        {
            _value.ReadOnly = true;
        }

        public void SetMaxLen(int length)
        {
            _value.MaxLength = length;
        }

        public void SetPasswordChar(char c)
        {
            _value.PasswordChar = c;
        }

        /// <summary>Docks the text box (e.g. Left keeps the width set by SetTextWidth).</summary>
        public void SetTextDockStyle(DockStyle style)
        {
            _value.Dock = style;
            _value.BringToFront();
        }

        public void SetTextWidth(int width)
        {
            _value.Width = width;
            if (_value.Dock != DockStyle.Fill)
                Width = Math.Max(Width, _label.Width + width);
        }

        public void SetTextHeight(int height)
        {
            _value.Height = height;
            Height = Math.Max(height, _label.PreferredHeight) + 2;
        }
    }
}
