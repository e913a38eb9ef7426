/*
 * Extends a ListView so that dropped files and folders raise its own FileDrop event. A
 * FileDropTarget is built for the control once its handle exists. This class relays that target's
 * FileDrop only while it has at least one subscriber of its own.
 */
using System;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Controls {
    /// <summary>
    /// Add filedrop capabilty to existing <see cref="ListView"/>.
    /// </summary>
    public class ListViewDropTarget : ListView {
        #region Private Var
        private FileDropTarget _dropTarget;
        private event EventHandler<FileDropEventArgs> OnFileDrop;
        #endregion

        #region Constructor
        public ListViewDropTarget() {
            _dropTarget = null;
            HandleCreated += ListViewDropTarget_HandleCreated;
        }
        #endregion

        #region Handle Setters/Getters to get runtime go and check.
        private void ListViewDropTarget_HandleCreated(object sender, EventArgs e) {
            // Posting through BeginInvoke runs the setup after the HandleCreated notification has
            // finished, rather than inside it.
            BeginInvoke(new EventHandler(ListViewDropTarget_SetDropTarget), this, EventArgs.Empty);
        }
        private void ListViewDropTarget_SetDropTarget(object sender, EventArgs e) {
            try {
                _dropTarget = new FileDropTarget(this);
                // This covers handlers added before the target existed, and the add accessor
                // covers those added after.
                if (OnFileDrop != null) {
                    _dropTarget.FileDrop += _dropTarget_FileDrop;
                }
            } catch (Exception exp) {
                // A failed setup is only logged, not rethrown.
                Core.Log.LogManager.GetLogger().Error(exp.ToString());
            }
        }
        #endregion

        #region FileDrop Eventhandler
        /// <summary>
        /// Raised when files or folders were dropped.
        /// </summary>
        public event EventHandler<FileDropEventArgs> FileDrop {
            add {
                if (OnFileDrop == null && _dropTarget != null) {
                    _dropTarget.FileDrop += _dropTarget_FileDrop;
                }
                OnFileDrop += value;
            }
            remove {
                OnFileDrop -= value;
                if (OnFileDrop == null && _dropTarget != null) {
                    _dropTarget.FileDrop -= _dropTarget_FileDrop;
                }
            }
        }

        private void _dropTarget_FileDrop(object sender, FileDropEventArgs e) {
            // No null check is needed, because this handler stays attached only while OnFileDrop
            // has subscribers.
            OnFileDrop(sender, e);
        }
        #endregion
    }
}
