/*
 * A clickable card: an image on the left, with a header link, an optional description and any
 * links added by AddLink stacked in top-docked order. While the pointer is over the card or any
 * child, it paints a rounded gradient highlight. OnMouseEnter registers the card as an application
 * message filter, and PreFilterMessage removes it once a mouse move lands outside the card. A
 * click raises Click when HasClickEvent is set, and otherwise clicks the newest visible link.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using PelvaVio.Core;
using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.Common.UI.Taskpad {
    public class TaskpadButton : UserControl, IMessageFilter  {
        private const int WM_MOUSEMOVE = 0x200;

        private readonly ToolTip _tips;
        HighlightLink _header;
        UserControl _image;
        FancyLabel _description;
        private bool HasMouse = false;
        private Color HighlightColor;
        private Color BorderColor;
        private readonly List<HighlightLink> _links = new List<HighlightLink>();
		/// <summary>
		/// The owner sets this when it handles Click itself; while it is false, a click on the card
		/// goes to a link instead.
		/// </summary>
		public bool HasClickEvent;

        private TaskpadButton( ToolTip tips ) : base() {
            SuspendLayout();

            _tips = tips;

            Cursor = Cursors.Hand;
            DoubleBuffered = true;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;

            BackColor = SystemColors.Window;
            Size = new Size(380, 60);
            // The 70-pixel left padding reserves room for the image, which is not docked. The
            // Image setter replaces it with the image width plus 20, so a 48-pixel image gives 68.
            Padding = new Padding(70, 10, 10, 10);
            Dock = DockStyle.Top;

            _image = new UserControl();
            _image.BackColor = Color.Transparent;
            _image.Location = new Point(10, 10);
            _image.BackgroundImageLayout = ImageLayout.None;
            _image.Click += new EventHandler(OnButtonClick);

            _header = new HighlightLink();
            _header.TextAlign = ContentAlignment.TopLeft;
            _header.Dock = DockStyle.Top;
            _header.AutoSize = true;
            _header.Font = new Font(Font.FontFamily, 15F, FontStyle.Regular, GraphicsUnit.Pixel);
            _header.LinkColor = Color.FromArgb(96, 138, 69);
            _header.HighlightColor =  ControlPaint.Light(Color.FromArgb(96, 138, 69));
            _header.BackColor = Color.Transparent;
            _header.Click += new EventHandler(OnButtonClick);

            _description = new FancyLabel();
            _description.TextAlign = ContentAlignment.TopLeft;
            _description.Dock = DockStyle.Top;
            _description.AutoSize = true;
            _description.ForeColor = Color.FromArgb(0, 0, 0);
            _description.BackColor = Color.Transparent;
            _description.Click += new EventHandler(OnButtonClick);
            _description.Visible = false;



            HighlightColor = Color.FromArgb(238, 246, 255);

            BorderColor = Color.FromArgb(185, 215, 252);

            // Top-docked controls are laid out from the highest child index down, so the header,
            // added after the description, sits above it.
            Controls.Add(_description);
            Controls.Add(_header);
            Controls.Add(_image);

            ResumeLayout();
        }

        public TaskpadButton(ToolTip tips, 
                            Image img, 
                            string heading, 
                            string description) : this(tips) {

            Image = img;
            Title = heading;

            if (!String.IsNullOrEmpty(description)) {
                _description.Text = description;
                _description.Visible = true;
                FixHeight();
                // The description doubles as the tooltip for the card and each of its parts, so
                // hovering anywhere shows it.
                _tips.SetToolTip(this, description);
                _tips.SetToolTip(_image, description);
                _tips.SetToolTip(_header, description);
                _tips.SetToolTip(_description, description);
            }



            
        }

        /// <summary>
        /// A card counts as usable when it has its own click handling or at least one link, visible
        /// or not.
        /// </summary>
        public bool IsValid { get { return HasClickEvent || _links.Count > 0; } }

        #region Override Button

        // Add this to major the click window kantyness
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                // XOR flips the bit, so the style loses WS_CLIPCHILDREN only when the base style
                // had it set.
                cp.Style ^= 0x2000000; // Turn off WS_CLIPCHILDREN
                return cp;
            }
        }


        #region IMessageFilter Members

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_MOUSEMOVE)
            {
                // Climbs from the control that owns the message's window up through its parents. A
                // window with no control, or a chain that never reaches this card, counts as the
                // pointer leaving. This stands in for OnMouseLeave, which fires when the pointer
                // moves onto a child, so the highlight stays while the pointer is over the header
                // or links.
                Control c = Control.FromChildHandle(m.HWnd);
                bool isChild = false;
                while (!isChild && c != null)
                {
                    isChild = (c == this);
                    c = c.Parent;
                }
                if (!isChild)
                {
                    DoMouseLeave();
                }
            }
            return false;
        }

        #endregion

        protected override void OnMouseEnter(EventArgs e)
        {
            // From here until DoMouseLeave, the filter sees mouse moves for the whole application.
            Application.AddMessageFilter(this);
            
            HasMouse = true;
            base.OnMouseEnter(e);
            Invalidate();
            Update();
        }

        protected void DoMouseLeave()
        {
            Application.RemoveMessageFilter(this);
            HasMouse = false;
            Invalidate();
            Update();
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
            if (HasMouse) {
                Rectangle rect = ClientRectangle;
                using (Pen p = new Pen(this.BorderColor, 1.0F)) {
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.White, HighlightColor, LinearGradientMode.Vertical)) {
                        DrawRoundRect(e.Graphics, brush, p, rect, 5);
                    }
                }
            }
        }

        public void DrawRoundRect(Graphics g, Brush br, Pen p, Rectangle a, float radius) {
            System.Drawing.Drawing2D.GraphicsPath _path = new System.Drawing.Drawing2D.GraphicsPath();

            
            // Shrinking the rectangle by one pixel keeps the border's right and bottom edges
            // inside the client area.
            a = new Rectangle(a.X, a.Y, a.Width - 1, a.Height - 1);

            // The outline runs clockwise from the top edge. Each corner arc has a diameter of
            // twice the radius and sweeps 90 degrees, starting at 270, 0, 90 and 180.
            _path.AddLine(a.X + radius, a.Y, (a.X + a.Width) - radius * 2, a.Y);
            _path.AddArc((a.X + a.Width) - radius * 2, a.Y, radius * 2, radius * 2, 270, 90);
            _path.AddLine(a.X + a.Width, a.Y + radius, a.X + a.Width, (a.Y + a.Height) - radius * 2);
            _path.AddArc((a.X + a.Width) - radius * 2, (a.Y + a.Height) - radius * 2, radius * 2, radius * 2, 0, 90);
            _path.AddLine((a.X + a.Width) - radius * 2, a.Y + a.Height, a.X + radius, a.Y + a.Height);
            _path.AddArc(a.X, (a.Y + a.Height) - radius * 2, radius * 2, radius * 2, 90, 90);
            _path.AddLine(a.X, (a.Y + a.Height) - radius * 2, a.X, a.Y + radius);
            _path.AddArc(a.X, a.Y, radius * 2, radius * 2, 180, 90);
            _path.CloseFigure();

            g.FillPath(br, _path);
            g.DrawPath(p, _path);

            
            _path.Dispose();
        }
        
        #endregion

        public Control AddLink(string text) {
            HighlightLink link = new HighlightLink();
            link.Dock = DockStyle.Top;
            link.AutoSize = true;
            link.BackColor = Color.Transparent;
            link.Text = text;
            link.LinkColor = Color.FromArgb(51, 51, 153);
            link.HighlightColor = ControlPaint.Light(Color.FromArgb(51, 51, 153));
            _tips.SetToolTip(link, text);
            Controls.Add(link);
            // Child index 0 is docked last, so each new link appears below the earlier ones, and
            // _links keeps the same newest-first order. For example, adding A and then B gives
            // _links [B, A], with B shown under A.
            Controls.SetChildIndex(link, 0);
            _links.Insert(0, link);
            // Showing, hiding, enabling or disabling a link reruns OnChildShowHide, which resizes
            // the card and updates its own visibility and enabled state.
            link.VisibleChanged += new EventHandler(OnChildShowHide);
            link.EnabledChanged += new EventHandler(OnChildShowHide);

            return link;
        }

        #region Properties

        public Image Image {
            get {
                return _image.BackgroundImage;
            }
            set {
                _image.BackgroundImage = value;
                _image.Height = value.Height;
                _image.Width = value.Width;
                Padding = new Padding(value.Width + 20, 10, 10, 10);
                FixHeight();
            }
        }

        void OnChildShowHide(object sender, EventArgs e) {
            
            bool hasVisibleChildren = false;
            bool hasEnabledChildren = false;
            // The card is made visible and enabled first because a child's Visible and Enabled
            // read false while its parent is hidden or disabled, which would mask the links' own
            // state.
            Visible = true; Enabled = true;
            int priority = 0;
            // Reasserts the docking order from _links, with the newest link at index 0 and
            // therefore lowest on the card.
            foreach (Control c in _links) {
                hasVisibleChildren |= c.Visible;
                hasEnabledChildren |= c.Enabled;
                Controls.SetChildIndex(c, priority++);
            }



            FixHeight();


            // The card is hidden when no link is visible and disabled when none is enabled; with
            // no links at all it ends hidden and disabled.
            // Set only on a change: Mono raises the children's events again on every change of
            // the card's own flag, even under a disabled or hidden form, and would recurse forever.
            if (Enabled != hasEnabledChildren) Enabled = hasEnabledChildren;
            if (Visible != hasVisibleChildren) Visible = hasVisibleChildren;
        }

        void FixHeight() {
            int top = 0;
            foreach (Control c in Controls) {
                if (c.Visible && c.Dock == DockStyle.Top) {
                    top += c.Height;
                }
            }
            // Height is the 20 pixels of vertical padding plus the taller of the image and the
            // stacked docked children, with a minimum of 85. For example, a 48-pixel image, a
            // 20-pixel header and a 30-pixel description give 20 + 50 = 70, raised to 85. Adding
            // two 17-pixel links gives 20 + 84 = 104.
            Height = Math.Max(85, Padding.Vertical + Math.Max(_image.Height, top));

        }

        protected override void OnControlAdded(ControlEventArgs e) {
            base.OnControlAdded(e);
            // This runs for every child added, including the three from the constructor and each
            // link from AddLink.
            FixHeight();
        }
        
        public string Title {
            get {
                return _header.Text;
            }
            set {
                _header.Text = value;
            }
        }

        public string Description {
            get {
                return _description.Text;
            }
            set {
                _description.Text = value;
            }
        }

        #endregion

        /// <summary>
        /// Clicks on the image, header and description all arrive here. An exception from the click
        /// goes to ExceptionHandling instead of escaping the event handler.
        /// </summary>
        private void OnButtonClick(object sender, EventArgs e) {
            try {
                OnClick(e);
            } catch (Exception err) {
                ExceptionHandling.Instance.OnError(err);
            }
        }

        protected override void OnClick(EventArgs e) {
            if (!HasClickEvent) {
                // Without a click handler, the first visible link in _links order gets the click;
                // that is the newest and lowest link. With no visible link, nothing happens.
                foreach (HighlightLink link in _links) {
                    if (link.Visible) {
                        link.PerformClick();
                        return;
                    }
                }
            } else {
                base.OnClick(e);
            }
        }
    }
}
