using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    /// <summary>
    /// Wraps one document row. Name is resolved from the name and filename columns, and the file
    /// path is derived from the record ID rather than stored.
    /// </summary>
    internal class DmsDocumentInfo : IDocumentInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DmsDocumentInfo"/> class.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="fields">The database fields.</param>
        public DmsDocumentInfo(DmsDatabase db, Dictionary<string, object> fields)
        {
            RecordID = (int) fields["Document_ID"];
            FolderID = (int) fields["Folder_ID"];

            Name = (string) fields["Document_Name"];
            string origfilename = (string) fields["Document_Filename"];
            string recIdString = RecordID.ToString("X8");

            // Fallback order for Name: the name column, then the original filename, then the
            // eight-digit hex record ID.
            if (String.IsNullOrEmpty(Name) && !String.IsNullOrEmpty(origfilename))
            {
                Name = origfilename;
            }

            if (String.IsNullOrEmpty(Name))
            {
                Name = recIdString;
            }

            if (!String.IsNullOrEmpty(Name) && !String.IsNullOrEmpty(origfilename))
            {
                // A name of exactly 50 characters that is a prefix of the filename is taken as
                // truncated, so the full filename replaces it.
                if (Name.Length == 50 && origfilename.StartsWith(Name))
                {
                    Name = origfilename;
                }
            }

            // When the name differs from the filename, the filename's extension is appended unless
            // the name already ends with it (compared case-insensitively). For example, "Return"
            // with "scan.PDF" becomes "Return.PDF".
            if (Name != origfilename)
            {
                Match nameExt = FindExtension.Match(Name ?? "");
                Match logExt = FindExtension.Match(origfilename ?? "");

                if (logExt.Success && !StringComparer.OrdinalIgnoreCase.Equals(nameExt.Value, logExt.Value))
                {
                    Name += logExt.Value;
                }
            }

            DocType = (int) fields["Document_Type"];
            IsHidden = (bool) fields["Deleted"];
            Categories = db.GetCategories(false, RecordID);

            // The stored file path comes from the hex ID. For example, ID 4660 gives "00001234",
            // so the path is Root\000\012\00001234.000.
            FileName = Path.Combine(db.FilePathRoot, recIdString.Substring(0, 3),
                                    recIdString.Substring(3, 3),
                                    recIdString + ".000");
        }

        /// <summary>
        /// Matches a trailing extension of 1 to 10 letters, digits, '-', '_' or '~', so dots inside
        /// a name do not count.
        /// </summary>
        private static readonly Regex FindExtension = new Regex(@"\.[a-zA-Z0-9\-_~]{1,10}$");


        #region IDocumentInfo Members

        /// <summary>
        /// Gets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public bool IsHidden { get; private set; }

        /// <summary>
        /// Gets the display ID.
        /// </summary>
        /// <value>The display ID.</value>
        string IFolderImportItem.Id
        {
            get { return RecordID.ToString("X8"); }
        }

        /// <summary>
        /// Gets the record ID.
        /// </summary>
        /// <value>The record ID.</value>
        public int RecordID { get; set; }

        /// <summary>
        /// Gets or sets the record ID of the parent folder.
        /// </summary>
        /// <value>The record ID of the parent folder.</value>
        public int FolderID { get; set; }

        /// <summary>
        /// Gets or sets the name of the document.
        /// </summary>
        /// <value>The name of the document.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>The filename.</value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the type of the document.
        /// </summary>
        /// <value>The type of the doc.</value>
        public int DocType { get; set; }

        /// <summary>
        /// Gets the categories.
        /// </summary>
        /// <value>The categories.</value>
        public string[] Categories { get; set; }

        #endregion
    }
}
