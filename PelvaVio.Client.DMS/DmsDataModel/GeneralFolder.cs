/*
 * A plain, settable IRootFolder with no database record behind it. Every scalar property is a
 * simple auto-property, and the four collections are created empty with the object and exposed by
 * reference for callers to fill.
 */
using System.Collections.Generic;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    class GeneralFolder : IRootFolder
    {
        private readonly List<ISubFolder> _subfolders = new List<ISubFolder>();
        private readonly List<IDocumentInfo> _documents = new List<IDocumentInfo>();
        private List<KeyValuePair<string, object>> _fields = new List<KeyValuePair<string, object>>();
        private List<IFolderIssue> _issues = new List<IFolderIssue>();

        #region IImportFolderDef Members

        public string Id { get; set; }
        public bool IsHidden { get; set; }

        public string Name { get; set; }
        public ImportFolderType FolderType { get; set; }
        public int ExtFolderType { get; set; }
        public string[] Categories { get; set; }

        public bool IsLocked { get; set; }
        /// <summary>
        /// Unlock always fails; IsLocked changes only through its setter.
        /// </summary>
        public bool Unlock(string trypwd) { return false; }
        public bool IsPasswordProtected { get; set; }

        /// <summary>
        /// The list instance never changes; callers add to it rather than replacing it.
        /// </summary>
        public List<ISubFolder> SubFolders
        {
            get { return _subfolders; }
        }

        public List<IDocumentInfo> Documents
        {
            get { return _documents; }
        }

        public List<KeyValuePair<string, object>> Fields
        {
            get { return _fields; }
        }

        public List<IFolderIssue> Issues
        {
            get { return _issues; }
        }

        #endregion
    }
}
