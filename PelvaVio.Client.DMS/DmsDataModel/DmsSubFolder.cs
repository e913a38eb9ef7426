using System.Collections.Generic;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    /// <summary>
    /// Wraps one folder row. Child folder and document lists start empty and are filled by whoever
    /// builds the tree. The row dictionary is kept so that FolderType and ExtFolderType are read on
    /// demand.
    /// </summary>
    internal class DmsSubFolder : ISubFolder
    {
        /// <summary>
        /// The _fields
        /// </summary>
        protected readonly Dictionary<string, object> _fields;

        /// <summary>
        /// The _db
        /// </summary>
        protected readonly DmsDatabase _db;

        internal DmsSubFolder(DmsDatabase db, Dictionary<string, object> fields)
        {
            _db = db;
            _fields = fields;
            SubFolders = new List<ISubFolder>();
            Documents = new List<IDocumentInfo>();

            // A missing column or a null value in any of these fields throws at construction time.
            RecordID = (int)_fields["Folder_ID"];
            ParentRecordID = (int)_fields["Parent_ID"];
            Name = (string)_fields["Folder_Name"];
            IsHidden = (bool)_fields["Deleted"];
        }

        private static readonly string[] EmptyStringArray = new string[0];

        #region IFolderDef Members

        /// <summary>
        /// Gets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public bool IsHidden { get; private set; }

        /// <summary>
        /// Gets the unique id.
        /// </summary>
        /// <value>The unique id.</value>
        string IFolderImportItem.Id
        {
            get { return RecordID.ToString("X8"); }
        }

        /// <summary>
        /// Gets the record ID.
        /// </summary>
        /// <value>The record ID.</value>
        public int RecordID { get; private set; }

        /// <summary>
        /// Gets or sets the record ID of the parent folder.
        /// </summary>
        /// <value>The record ID of the parent folder.</value>
        public int ParentRecordID { get; private set; }

        /// <summary>
        /// Gets or sets the type of the folder.
        /// </summary>
        /// <value>The type of the folder.</value>
        public ImportFolderType FolderType
        {
            // The raw integer is cast straight to the enum. A value with no named member still
            // converts without error.
            get { return (ImportFolderType) (int) _fields["Folder_Type"]; }
        }

        /// <summary>
        /// Determines the extended (options) type of the folder.
        /// </summary>
        /// <value>The type of the extended folder.</value>
        public int ExtFolderType
        {
            get { return (int) _fields["Ext_Folder_Type"]; }
        }

        /// <summary>
        /// Gets the name of the folder.
        /// </summary>
        /// <value>The name of the folder.</value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the sub-folders.
        /// </summary>
        /// <value>The sub-folders.</value>
        public List<ISubFolder> SubFolders { get; private set; }

        /// <summary>
        /// Gets the documents.
        /// </summary>
        /// <value>The documents.</value>
        public List<IDocumentInfo> Documents { get; private set; }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <value>The categories.</value>
        public virtual string[] Categories
        {
            // Sub-folders have no categories of their own. The shared empty array is returned, so
            // callers must not write into it.
            get { return EmptyStringArray; }
        }

        #endregion

        /// <summary>
        /// Unlocks the specified password.
        /// </summary>
        /// <param name="trypwd">The password to try.</param>
        /// <returns></returns>
        public virtual bool Unlock(string trypwd)
        {
            // Plain sub-folders cannot be unlocked. IsLocked is never set at this level.
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        public bool IsLocked { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this instance is password protected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is password protected; otherwise, <c>false</c>.
        /// </value>
        public bool IsPasswordProtected { get; protected set; }
    }
}
