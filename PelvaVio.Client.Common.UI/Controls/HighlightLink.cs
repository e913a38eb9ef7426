/*
 * Makes a label behave like a link: it shows the hand cursor, and hovering underlines the text and
 * switches it to HighlightColor, while leaving restores the regular font and LinkColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Controls {
    internal class HighlightLink : FancyLabel {
        private Color _linkColor;
        private Color _highlightColor;

        public HighlightLink() {
            Padding = new Padding(0, 2, 0, 2);

            LinkColor = ForeColor;
            // The highlight defaults to the link color, so hovering only underlines the text until
            // a different highlight color is set.
            HighlightColor = LinkColor;

            Cursor = Cursors.Hand;
        }

        public Color LinkColor {
            get { return _linkColor; }
            set {
                _linkColor = value;
                ForeColor = value;
            }
        }

        public Color HighlightColor {
            get { return _highlightColor; }
            set {
                _highlightColor = value;
            }
        }

        public void PerformClick() {
            // Raises the same Click event a mouse click would, so code can trigger the link's
            // handlers.
            OnClick(EventArgs.Empty);
        }

        protected override void OnHandleCreated(EventArgs e) {
            // Reapplies the link color when the window is created, in case ForeColor was changed
            // elsewhere after LinkColor was set.
            ForeColor = LinkColor;

            base.OnHandleCreated(e);
        }

        protected override void OnMouseEnter(EventArgs e) {
            Font = new Font(Font, FontStyle.Underline);
            ForeColor = HighlightColor;

            base.OnMouseEnter(e);

            Parent.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e) {
            Font = new Font(Font, FontStyle.Regular);
            ForeColor = LinkColor;

            base.OnMouseLeave(e);

            Parent.Invalidate();
        }
    }
}
