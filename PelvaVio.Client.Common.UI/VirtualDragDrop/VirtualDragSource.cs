/*
 * Turns a control's mouse events into a drag start: a left press arms a pending drag, release or
 * another button disarms it, and a move beyond the threshold box around the press point asks
 * CanDragFromPt, fills a fresh data object through the prepare callback and runs DoDragDrop.
 * Dispose detaches all three handlers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.VirtualDragDrop
{
    /// <summary>
    /// Starts a drag from a control once the left button moved more than the threshold (pixels)
    /// from where it went down, if CanDragFromPt allows that point. The data object is filled by the
    /// prepare callback.
    /// </summary>
    public class VirtualDragSource : IDisposable
    {
        public delegate bool CanDragFromPtHandler(Point location);

        private readonly Control _control;
        private readonly Func<VirutalFileDataObject, IDataObject> _prepare;
        private readonly int _threshold;
        /// <summary>
        /// Press point of a pending drag; null means no drag can start until the next left press.
        /// </summary>
        private Point? _downAt;

        public event CanDragFromPtHandler CanDragFromPt;
        public event ErrorEventHandler OnError;

        public DragDropEffects DefaultEffects { get; set; }

        public VirtualDragSource(Control control, Func<VirutalFileDataObject, IDataObject> prepare, int threshold)
        {
            _control = control;
            _prepare = prepare;
            _threshold = threshold;
            DefaultEffects = DragDropEffects.Copy;
            _control.MouseDown += OnMouseDown;
            _control.MouseMove += OnMouseMove;
            _control.MouseUp += OnMouseUp;
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            _downAt = e.Button == MouseButtons.Left ? e.Location : (Point?)null;
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            _downAt = null;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_downAt == null || e.Button != MouseButtons.Left)
                return;
            Point start = _downAt.Value;
            // Both axes must stay within the threshold for the move to be ignored; with threshold
            // 4, a move of 5 pixels on either axis starts the drag.
            if (Math.Abs(e.X - start.X) <= _threshold && Math.Abs(e.Y - start.Y) <= _threshold)
                return;
            // Cleared before the drag, so one press starts at most one drag, even when
            // CanDragFromPt refuses or prepare fails.
            _downAt = null;
            try
            {
                // The check uses the press point, not the current one; with several subscribers
                // the last handler's answer decides.
                if (CanDragFromPt != null && !CanDragFromPt(start))
                    return;
                IDataObject data = _prepare(new VirutalFileDataObject());
                if (data != null)
                    _control.DoDragDrop(data, DefaultEffects);
            }
            catch (Exception ex)
            {
                if (OnError != null)
                    OnError(_control, new ErrorEventArgs(ex));
            }
        }

        public void Dispose()
        {
            _control.MouseDown -= OnMouseDown;
            _control.MouseMove -= OnMouseMove;
            _control.MouseUp -= OnMouseUp;
        }
    }
}
