/*
 * Shows one of four images as the centered background of a flat, borderless button, and picks the
 * image again whenever the enabled state, hover or press changes. SetImages supplies the set and
 * redraws at once.
 */
namespace PelvaVio.Client.Common.UI.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A button drawn by four pictures: normal, pressed, under the mouse and disabled.
    /// </summary>
    public class ImageButton : Button
    {
        private Image _normal, _down, _hot, _disabled;
        private bool _over, _pressed;

        public ImageButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.MouseOverBackColor = FlatAppearance.MouseDownBackColor = Color.Transparent;
            BackColor = Color.Transparent;
            BackgroundImageLayout = ImageLayout.Center;
            Text = string.Empty;
        }

        public void SetImages(Image normal, Image down, Image hot, Image disabled)
        {
            _normal = normal;
            _down = down;
            _hot = hot;
            _disabled = disabled;
            UpdateImage();
        }

        private void UpdateImage()
        {
            // The order of precedence is disabled, then pressed, then hovered, then normal, so a
            // press while the mouse is over the button shows the down image.
            Image image = !Enabled ? _disabled : _pressed ? _down : _over ? _hot : _normal;
            // If the picture for the current state is missing, the normal one is shown instead.
            BackgroundImage = image ?? _normal;
        }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); UpdateImage(); }
        protected override void OnMouseEnter(EventArgs e) { _over = true; base.OnMouseEnter(e); UpdateImage(); }
        /// <summary>
        /// Leaving also clears the pressed state, so dragging off a held button shows the normal
        /// image.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) { _over = _pressed = false; base.OnMouseLeave(e); UpdateImage(); }
        protected override void OnMouseDown(MouseEventArgs e) { _pressed = true; base.OnMouseDown(e); UpdateImage(); }
        protected override void OnMouseUp(MouseEventArgs e) { _pressed = false; base.OnMouseUp(e); UpdateImage(); }
    }
}
