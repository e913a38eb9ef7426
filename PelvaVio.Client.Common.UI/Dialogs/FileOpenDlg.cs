using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// The file chooser of the Open File task (FileOpenTask.Show): a standard open-file dialog with
    /// the task's title, filters and multiple selection; the files picked are handed back in
    /// the task's FileNames.
    /// </summary>
    public static class FileOpenDlg
    {
        public static CommonDialog CreateDialog(FileOpenTask task)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = task.Title;
            dlg.Multiselect = task.AllowMultiSelect;
            dlg.CheckFileExists = true;
            if (task.Filters != null && task.Filters.Length > 0)
                dlg.Filter = string.Join("|", task.Filters);

            // The first file name seeds the dialog: its folder, and its name unless it is a
            // pattern such as "*.*".
            string first = task.FileNames != null && task.FileNames.Length > 0 ? task.FileNames[0] : null;
            if (!string.IsNullOrEmpty(first))
            {
                string folder = Path.GetDirectoryName(first);
                string name = Path.GetFileName(first);
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                    dlg.InitialDirectory = folder;
                if (name.IndexOfAny(new[] { '*', '?' }) < 0)
                    dlg.FileName = name;
            }

            dlg.FileOk += delegate { task.FileNames = dlg.FileNames; };
            return dlg;
        }

        [PelvaVio.Singleton(ServiceLocation.Client, ServiceConfiguration.Production)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<FileOpenTask>
        {
            /// <summary>
            /// Registers the chooser for the Open File task, so FileOpenTask.Show opens it.
            /// </summary>
            public UIManager() : base(CommonTasks.OpenFile, new CommonDialogContext(CreateDialog)) { }
        }
    }
}
