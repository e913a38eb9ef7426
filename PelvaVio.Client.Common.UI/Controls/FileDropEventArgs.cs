using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Controls
{
    /// <summary>
    /// Carries the dropped folders and files apart, together with the drag event they came from.
    /// </summary>
    public class FileDropEventArgs : EventArgs
    {
        #region Private Vars
        private readonly DragEventArgs _oEventArgs;
        private List<String> _files;
        private List<String> _folders;
        #endregion

        #region Constructors
        internal FileDropEventArgs(DragEventArgs oEventArgs, List<String> folders, IEnumerable<String> files)
        {
            _oEventArgs = oEventArgs;
            // The lists are copied here, so later changes by the caller do not reach the handlers;
            // a null argument throws.
            _files = new List<string>(files);
            _folders = new List<string>(folders);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The original DragEventArgs, used to see KeyStates (such as ctrl) or cursor position.
        /// </summary>
        public DragEventArgs OriginalEvent {
            get { return _oEventArgs; }
        }
        /// <summary>
        /// The dropped folders as an array. 
        /// </summary>
        public String[] Folders {
            // Each read returns a new array, so changing it leaves the stored list untouched.
            get { return _folders.ToArray(); }
        }
        /// <summary>
        /// The dropped Filenames (fullname, includes path) as an array. 
        /// </summary>
        public String[] FileNames {
            get { return _files.ToArray(); }
        }
        #endregion
    }
}
