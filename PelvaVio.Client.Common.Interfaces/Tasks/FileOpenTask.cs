/*
 * Describes a file-open dialog request as a task context and offers static helpers that run it
 * through the IUITaskFactory service. A caller gives a title, an initial path and either a
 * WellKnownFilters value or explicit filter strings. After RunTask returns, the helpers read
 * FileName or FileNames back from the same context object, but only if the completion handler
 * reported success.
 */
using PelvaVio.Core.Status;
using System.Windows.Forms;
using BelnoRen;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public class FileOpenTask : IUITaskContext
    {
        #region Construction

        /// <summary>
        /// The enum value indexes KnownTypes, so enum order must match the array rows: AllFiles is
        /// row 0, CommonDocumentTypes row 1, ImageFiles row 2, and None row 3, which is empty.
        /// </summary>
        public FileOpenTask(IWin32Window owner, string title, string filePath, WellKnownFilters filterType)
            : this(owner, title, filePath, KnownTypes[(int)filterType])
        {
        }
        /// <summary>
        /// Every constructor ends in the params overload, which replaces this array with { filePath
        /// }, so FileName equals filePath (possibly null) right after construction.
        /// </summary>
        private string[] _fileNames = new string[1];

        /// <summary>
        /// When reached through the enum overload, filters is the KnownTypes row itself, not a
        /// copy.
        /// </summary>
        public FileOpenTask(IWin32Window owner, string title, string filePath, params string[] filters)
            : base(owner, CommonTasks.OpenFile)
        {
            _title = title;
            _fileNames = new string[] { filePath };
            _filters = filters;
        }

        #endregion

        /// <summary>
        /// This enum specifies several well known file type lists which 
        /// can be used to perform file-type filtering in a file dialog.
        /// </summary>
        public enum WellKnownFilters
        {
            /// <summary>
            /// This file type filter represents *.*.
            /// </summary>
            AllFiles,
            /// <summary>
            /// A filter that contains several common document, imaging, and document formats is available.
            /// </summary>
            CommonDocumentTypes,
            /// <summary>
            /// A filter that contains many known image formats is available.
            /// </summary>
            ImageFiles,
            /// <summary>
            /// No filter: the dialog lists every file.
            /// </summary>
            None
        }

        string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Setting replaces the whole array with a one-element array. Getting throws if FileNames
        /// was set to null or to an empty array.
        /// </summary>
        public string FileName
        {
            get { return _fileNames[0]; }
            set { _fileNames = new string[] { value }; }
        }

        public string[] FileNames
        {
            get { return _fileNames; }
            set { _fileNames = value; }
        }

        string[] _filters;
        public string[] Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        /// <summary>
        /// Defaults to false; only the array overload of Show sets it to true.
        /// </summary>
        bool _allowMany;
        public bool AllowMultiSelect
        {
            get { return _allowMany; }
            set { _allowMany = value; }
        }

        /// <summary>
        /// Each entry is a "description|patterns" string with semicolon-separated patterns. The ?
        /// wildcard matches one character, so *.doc? covers .docx.
        /// </summary>
        static readonly string[][] KnownTypes =
            new string[][]{
                new string[]{"All Files|*.*"},
                new string[]{
                    "Common File Types|*.pdf;*.png;*.bmp;*.tif;*.tiff;*.jpg;*.jpeg;*.gif;*.doc;*.xls;*.ppt;*.doc?;*.xls?;*.ppt?",
                    "PDF Files|*.pdf",
                    "Image Files|*.png;*.bmp;*.tif;*.tiff;*.jpg;*.jpeg;*.gif",
                    "Office Files|*.doc?;*.xls?;*.ppt?;*.doc;*.xls;*.ppt",
                    "All Files|*.*"},
                new string[]{
                    "Image Files|*.png;*.bmp;*.tif;*.tiff;*.jpg;*.jpeg;*.gif",
                    "All Files|*.*"},
                new string[0],
            };

		/// <summary>
		/// selectedFile goes in as the dialog's initial path and comes out as the chosen path, or
		/// null when not successful.
		/// </summary>
		public static bool Show(IWin32Window owner, string title, ref string selectedFile, WellKnownFilters filter)
		{
			FileOpenTask context = new FileOpenTask(owner, title, selectedFile, filter);
            bool success = false;
            // success is set only inside the completion callback. If that callback has not run by
            // the time RunTask returns, the method reports false.
            ServiceManager.Instance.Get<IUITaskFactory>().RunTask(
                context,
                new TaskCompletedEventHandler(
                    delegate(object sender, TaskCompletedEventArgs args)
                    {
                        success = args.Success;
                    }
                )
            );
            // A failure clears selectedFile to null even if it held an initial path.
            selectedFile = success ? context.FileName : null;
            return success;
        }

        public static bool Show(IWin32Window owner, string title, ref string[] selectedFiles, WellKnownFilters filter)
        {
            // Only the first element serves as the initial path; a null or empty array gives a
            // null one.
            string file = null;
            if (selectedFiles != null)
                if (selectedFiles.Length > 0)
                    file = selectedFiles[0];
            FileOpenTask context = new FileOpenTask(owner, title, file, filter);
            context.AllowMultiSelect = true;
            bool success = false;
            ServiceManager.Instance.Get<IUITaskFactory>().RunTask(
                context,
                new TaskCompletedEventHandler(
                    delegate(object sender, TaskCompletedEventArgs args)
                    {
                        success = args.Success;
                    }
                )
            );
            // Returns the context's own FileNames array, not a copy.
            selectedFiles = success ? context.FileNames : null;
            return success;
        }

    }
}
