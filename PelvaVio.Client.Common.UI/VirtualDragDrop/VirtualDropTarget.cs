/*
 * Makes a control accept drops and routes each drag event through one guarded runner: entering and
 * moving over the control ask CanDropData for an effect, the drop itself calls DropData. Any
 * handler exception ends as a None effect plus an OnError report; Dispose detaches the handlers.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.VirtualDragDrop
{
    /// <summary>
    /// Makes a control a drop target: CanDropData decides the effect while dragging over it,
    /// DropData takes the drop. Handler failures are reported through OnError.
    /// </summary>
    public class VirtualDropTarget : IDisposable
    {
        private readonly Control _control;

        public event ErrorEventHandler OnError;
        public event DragEventHandler CanDropData;
        public event DragEventHandler DropData;

        public VirtualDropTarget(Control control)
        {
            _control = control;
            _control.AllowDrop = true;
            // Entering and moving share one handler, so the effect is decided as soon as a drag
            // arrives.
            _control.DragEnter += OnDragOver;
            _control.DragOver += OnDragOver;
            _control.DragDrop += OnDragDrop;
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            Run(CanDropData, e);
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            Run(DropData, e);
        }

        private void Run(DragEventHandler handler, DragEventArgs e)
        {
            // Reset first, so a missing handler or one that sets nothing refuses the drop.
            e.Effect = DragDropEffects.None;
            try
            {
                if (handler != null)
                    handler(_control, e);
            }
            catch (Exception ex)
            {
                // A handler that set an effect and then threw still refuses the drop.
                e.Effect = DragDropEffects.None;
                if (OnError != null)
                    OnError(_control, new ErrorEventArgs(ex));
            }
        }

        public void Dispose()
        {
            _control.DragEnter -= OnDragOver;
            _control.DragOver -= OnDragOver;
            _control.DragDrop -= OnDragDrop;
        }
    }
}
