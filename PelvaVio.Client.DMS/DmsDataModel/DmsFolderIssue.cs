using System;
using System.Collections.Generic;

namespace PelvaVio.Client.DMS.DmsDataModel
{
    /// <summary>
    /// Wraps one issue row. The issue text doubles as the Name, and issues are never hidden.
    /// </summary>
    internal class DmsFolderIssue : Import.Interfaces.Visitor.IFolderIssue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DmsFolderIssue"/> class.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="fields">The database fields.</param>
        public DmsFolderIssue(DmsDatabase db, Dictionary<string, object> fields)
        {
            Id = ((int)fields["Issue_ID"]).ToString("X8");
            IssueDate = (DateTime)fields["Create_Date"];
            IssueDesc = (string)fields["Issue"];
            Resolved = (bool)fields["Resolved"];

            // The resolve date and resolution text are only read when the row is resolved.
            // Otherwise ResolutionDate stays default(DateTime) and ResolutionDesc stays null.
            if (Resolved)
            {
                ResolutionDate = (DateTime)fields["Resolve_Date"];
                ResolutionDesc = (string)fields["Resolution"];
            }
        }

        #region IFolderIssue Members

        /// <summary>
        /// Gets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        bool Import.Interfaces.Visitor.IFolderImportItem.IsHidden { get { return false; } }

        /// <summary>
        /// Gets the unique id.
        /// </summary>
        /// <value>The unique id.</value>
        public string Id { get; private set; }

        /// <summary>
        /// Gets the issue.
        /// </summary>
        /// <value>The issue.</value>
        public string Name { get { return IssueDesc; } }

        /// <summary>
        /// Gets the issue date.
        /// </summary>
        /// <value>The issue date.</value>
        public DateTime IssueDate { get; set; }

        /// <summary>
        /// Gets the issue description.
        /// </summary>
        /// <value>The issue description.</value>
        public string IssueDesc { get; set; }

        /// <summary>
        /// Gets a value indicating whether issue is resolved.
        /// </summary>
        /// <value><c>true</c> if resolved; otherwise, <c>false</c>.</value>
        public bool Resolved { get; set; }

        /// <summary>
        /// Gets the resolution date.
        /// </summary>
        /// <value>The resolution date.</value>
        public DateTime ResolutionDate { get; set; }

        /// <summary>
        /// Gets the resolution description.
        /// </summary>
        /// <value>The resolution description.</value>
        public string ResolutionDesc { get; set; }

        #endregion
    }
}
