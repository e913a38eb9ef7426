/*
 * Turns a DMS folder record into a top-level client folder. It marks the folder locked and
 * password protected when Folder_Pwd is non-empty, and loads root categories from the database. It
 * also copies the non-empty string values of a fixed list of client fields into Fields under
 * lower-cased keys. Issues starts as an empty list.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    internal class DmsRootFolder : DmsSubFolder, IRootFolder
    {
        internal DmsRootFolder(DmsDatabase db, Dictionary<string, object> fields) : base(db, fields)
        {
            _categories = null;
            string pwd = _fields["Folder_Pwd"] as string;
            if (!String.IsNullOrEmpty(pwd))
            {
                IsLocked = IsPasswordProtected = true;
            }
            Issues = new List<IFolderIssue>();
            _categories = db.GetCategories(true, RecordID);

            Fields = new List<KeyValuePair<string, object>>();
            object data;
            foreach (string fieldname in ExposedFields)
            {
                // Only non-empty strings are kept, so a null, non-string or empty value leaves the
                // field out; for example Full_Name is stored under the key full_name.
                if (fields.TryGetValue(fieldname, out data) && (data is string) && !String.IsNullOrEmpty((string)data))
                {
                    Fields.Add(new KeyValuePair<string, object>(fieldname.ToLowerInvariant(), data));
                }
            }
        }

        private string[] _categories;

        #region IRootFolder Members

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <value>The fields.</value>
        public List<KeyValuePair<string, object>> Fields { get; private set; }

        /// <summary>
        /// Gets the issues.
        /// </summary>
        /// <value>The issues.</value>
        public List<IFolderIssue> Issues { get; private set; }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <value>The categories.</value>
        public override string[] Categories
        {
            // Falls back to the base empty array only if GetCategories returned null.
            get { return _categories ?? base.Categories; }
        }

        #endregion

        public DmsRootFolder Clone()
        {
            // Clone re-runs the constructor, so the copy gets new empty SubFolders, Documents and
            // Issues lists, reads categories from the database again, and starts locked again if a
            // password is set.
            return new DmsRootFolder(_db, _fields);
        }

        public override bool Unlock(string trypwd)
        {
            if (trypwd == string.Empty)
            {
                IsLocked = false;
                return true;
            }
            return false;
        }

        // Exposed properties
        private static readonly string[] ExposedFields = {
			@"Full_Name", @"Client_ID", @"Tax_ID", @"Phone_1", @"Phone_2", @"Email", "Email_2",
			"Import_ID", "FAX", "Fax_2", @"Addr_1", "Addr_2", "Addr_3", "Addr_4", "Addr_5",
			"City", "State", "PostalCode", "Country", "Company_Name", "Contact", };
    }
}
