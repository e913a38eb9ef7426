namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    ///   The strings of the SDK dialogs, read from the embedded PelvaVio.Client.SDK.Dialogs.Resources.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("PelvaVio.Client.SDK.Dialogs.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string AcceptBtn
        {
            get { return ResourceManager.GetString("AcceptBtn", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to U_Link_Company.
        /// </summary>
        internal static string AddCompanyHelpTopic
        {
            get { return ResourceManager.GetString("AddCompanyHelpTopic", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attach Document.
        /// </summary>
        internal static string AttachDlgTitle
        {
            get { return ResourceManager.GetString("AttachDlgTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse Scanner Inbox (not available right now).
        /// </summary>
        internal static string BrowseInboxText
        {
            get { return ResourceManager.GetString("BrowseInboxText", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Press "Browse" to find a suitable document to upload..
        /// </summary>
        internal static string ClickBrowseMessage
        {
            get { return ResourceManager.GetString("ClickBrowseMessage", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirmation Required.
        /// </summary>
        internal static string ConfirmationRequired
        {
            get { return ResourceManager.GetString("ConfirmationRequired", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to This document has not finished uploading..
        /// </summary>
        internal static string DocumentUploadIncomplete
        {
            get { return ResourceManager.GetString("DocumentUploadIncomplete", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string EditInfoLink
        {
            get { return ResourceManager.GetString("EditInfoLink", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to File Information.
        /// </summary>
        internal static string FileInfoTitle
        {
            get { return ResourceManager.GetString("FileInfoTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot Upload.
        /// </summary>
        internal static string FileTooLongTitle
        {
            get { return ResourceManager.GetString("FileTooLongTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Anyone listed below can open the document with this link..
        /// </summary>
        internal static string GetLinkInfo
        {
            get { return ResourceManager.GetString("GetLinkInfo", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy the link and paste it into an e-mail or a message..
        /// </summary>
        internal static string GetLinkInstruction
        {
            get { return ResourceManager.GetString("GetLinkInstruction", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Press "ok" when ready to upload..
        /// </summary>
        internal static string InstructionInfo
        {
            get { return ResourceManager.GetString("InstructionInfo", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to  Select a scanner inbox item and press "ok" to upload a scanned document. Or press "browse" to find a different scanner inbox item..
        /// </summary>
        internal static string InstructionInfoInbox
        {
            get { return ResourceManager.GetString("InstructionInfoInbox", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Instructions.
        /// </summary>
        internal static string Instructions
        {
            get { return ResourceManager.GetString("Instructions", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Storage Error.
        /// </summary>
        internal static string InvalidFileNameTitle
        {
            get { return ResourceManager.GetString("InvalidFileNameTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mark as urgent.
        /// </summary>
        internal static string MarkUrgent
        {
            get { return ResourceManager.GetString("MarkUrgent", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to U_Move_Document.
        /// </summary>
        internal static string MoveDocumentHelpTopic
        {
            get { return ResourceManager.GetString("MoveDocumentHelpTopic", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Move Document.
        /// </summary>
        internal static string MoveDocumentTitle
        {
            get { return ResourceManager.GetString("MoveDocumentTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No company folder.
        /// </summary>
        internal static string NoCompany
        {
            get { return ResourceManager.GetString("NoCompany", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is no folder in the vault to link this company to. Create one by entering its name below..
        /// </summary>
        internal static string NoCompanyDesc
        {
            get { return ResourceManager.GetString("NoCompanyDesc", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No users have access to this document..
        /// </summary>
        internal static string NoItem
        {
            get { return ResourceManager.GetString("NoItem", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;html&gt;&lt;body&gt;&lt;p&gt;There are no notifications.&lt;/p&gt;&lt;/body&gt;&lt;/html&gt;.
        /// </summary>
        internal static string NoNotificationsAvailable
        {
            get { return ResourceManager.GetString("NoNotificationsAvailable", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning: No Scanner Found.
        /// </summary>
        internal static string NoScannerFound
        {
            get { return ResourceManager.GetString("NoScannerFound", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to U_Notes.
        /// </summary>
        internal static string NoteEditDlgHelpTopic
        {
            get { return ResourceManager.GetString("NoteEditDlgHelpTopic", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Note.
        /// </summary>
        internal static string NoteTitle
        {
            get { return ResourceManager.GetString("NoteTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to U_Notifications.
        /// </summary>
        internal static string NotifyHelpTopic
        {
            get { return ResourceManager.GetString("NotifyHelpTopic", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Messages from BelnoRen.
        /// </summary>
        internal static string NotifySubTitle
        {
            get { return ResourceManager.GetString("NotifySubTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Notifications.
        /// </summary>
        internal static string NotifyTitle
        {
            get { return ResourceManager.GetString("NotifyTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BelnoRen.
        /// </summary>
        internal static string PdfAuthor
        {
            get { return ResourceManager.GetString("PdfAuthor", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Preview.
        /// </summary>
        internal static string PreviewTitle
        {
            get { return ResourceManager.GetString("PreviewTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Waiting....
        /// </summary>
        internal static string ProgressTitle
        {
            get { return ResourceManager.GetString("ProgressTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Link Company Folder.
        /// </summary>
        internal static string ProvisionCompany
        {
            get { return ResourceManager.GetString("ProvisionCompany", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose where this company's documents are kept in the vault..
        /// </summary>
        internal static string ProvisionCompanySubtitleText
        {
            get { return ResourceManager.GetString("ProvisionCompanySubtitleText", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        internal static string SaveInfoLink
        {
            get { return ResourceManager.GetString("SaveInfoLink", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Saving....
        /// </summary>
        internal static string SavingPDF
        {
            get { return ResourceManager.GetString("SavingPDF", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing the scanner....
        /// </summary>
        internal static string ScanInitializing
        {
            get { return ResourceManager.GetString("ScanInitializing", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scanner Settings.
        /// </summary>
        internal static string ScanSettingDlgTitle
        {
            get { return ResourceManager.GetString("ScanSettingDlgTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to U_Scanning_Documents.
        /// </summary>
        internal static string ScannerDlgHelpTopic
        {
            get { return ResourceManager.GetString("ScannerDlgHelpTopic", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uploading.
        /// </summary>
        internal static string SelectFileUploadTitle
        {
            get { return ResourceManager.GetString("SelectFileUploadTitle", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show Preview.
        /// </summary>
        internal static string ShowPreviewChkBx
        {
            get { return ResourceManager.GetString("ShowPreviewChkBx", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Upload Document Failed.
        /// </summary>
        internal static string UploadDocFailed
        {
            get { return ResourceManager.GetString("UploadDocFailed", resourceCulture); }
        }

        /// <summary>
        ///   Formats a localized string similar to Creating PDF of {0}/{1} Pages....
        /// </summary>
        internal static string CreatingPDF(object _0, object _1)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("CreatingPDF", resourceCulture), _0, _1);
        }

        /// <summary>
        ///   Formats a localized string similar to File: {0} Type: {1} Modified: {2} Size: {3} KB.
        /// </summary>
        internal static string FileInfoFormat(object _0, object _1, object _2, object _3)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("FileInfoFormat", resourceCulture), _0, _1, _2, _3);
        }

        /// <summary>
        ///   Formats a localized string similar to This file cannot be uploaded because it cannot be indexed. The file name {0} is too long..
        /// </summary>
        internal static string FileTooLong(object _0)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("FileTooLong", resourceCulture), _0);
        }

        /// <summary>
        ///   Formats a localized string similar to {0} ({1} file).
        /// </summary>
        internal static string InboxItemInfoFormat(object _0, object _1)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("InboxItemInfoFormat", resourceCulture), _0, _1);
        }

        /// <summary>
        ///   Formats a localized string similar to There was a problem storing the file {0} on disk. The file cannot be uploaded..
        /// </summary>
        internal static string InvalidFileNameText(object _0)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("InvalidFileNameText", resourceCulture), _0);
        }

        /// <summary>
        ///   Formats a localized string similar to Last modified {0}.
        /// </summary>
        internal static string LastModified(object _0)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("LastModified", resourceCulture), _0);
        }

        /// <summary>
        ///   Formats a localized string similar to Move a document from the inbox to {0}.
        /// </summary>
        internal static string MoveDocumentSubTitle(object _0)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("MoveDocumentSubTitle", resourceCulture), _0);
        }

        /// <summary>
        ///   Formats a localized string similar to Page {0} of {1}.
        /// </summary>
        internal static string PageLabelFormat(object _0, object _1)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("PageLabelFormat", resourceCulture), _0, _1);
        }

        /// <summary>
        ///   Formats a localized string similar to Send a link to {0}.
        /// </summary>
        internal static string SendFileLinkTitle(object _0)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("SendFileLinkTitle", resourceCulture), _0);
        }

        /// <summary>
        ///   Formats a localized string similar to You cannot upload multiple files at the same time. {0} files found. Please select a single file..
        /// </summary>
        internal static string WarnMultipleUpload(object _0)
        {
            return string.Format(resourceCulture, ResourceManager.GetString("WarnMultipleUpload", resourceCulture), _0);
        }
    }
}
