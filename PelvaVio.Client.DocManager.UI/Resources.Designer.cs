namespace PelvaVio.Client.DocManager.UI {
    using System.Reflection;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelvaVio.Client.DocManager.UI.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AllFoldersTabSubTitle {
            get {
                return ResourceManager.GetString("AllFoldersTabSubTitle", resourceCulture);
            }
        }
        
        internal static string AttachDocumentDlgTitle {
            get {
                return ResourceManager.GetString("AttachDocumentDlgTitle", resourceCulture);
            }
        }
        
        internal static string AttachToInboxText {
            get {
                return ResourceManager.GetString("AttachToInboxText", resourceCulture);
            }
        }
        
        internal static string CloseConfirm {
            get {
                return ResourceManager.GetString("CloseConfirm", resourceCulture);
            }
        }
        
        internal static string ConfirmTitle {
            get {
                return ResourceManager.GetString("ConfirmTitle", resourceCulture);
            }
        }
        
        internal static string DocumentListTitle {
            get {
                return ResourceManager.GetString("DocumentListTitle", resourceCulture);
            }
        }
        
        internal static string DocumentUploadIncomplete {
            get {
                return ResourceManager.GetString("DocumentUploadIncomplete", resourceCulture);
            }
        }
        
        internal static string EditInfoLink {
            get {
                return ResourceManager.GetString("EditInfoLink", resourceCulture);
            }
        }
        
        internal static string InboxTabSubTitle {
            get {
                return ResourceManager.GetString("InboxTabSubTitle", resourceCulture);
            }
        }
        
        internal static string MoveDocumentTitle {
            get {
                return ResourceManager.GetString("MoveDocumentTitle", resourceCulture);
            }
        }
        
        internal static string NoItem {
            get {
                return ResourceManager.GetString("NoItem", resourceCulture);
            }
        }
        
        internal static string RefereshLink {
            get {
                return ResourceManager.GetString("RefereshLink", resourceCulture);
            }
        }
        
        internal static string RefereshLinkTooltip {
            get {
                return ResourceManager.GetString("RefereshLinkTooltip", resourceCulture);
            }
        }
        
        internal static string SaveInfoLink {
            get {
                return ResourceManager.GetString("SaveInfoLink", resourceCulture);
            }
        }
        
        internal static string ShoeboxDocListText {
            get {
                return ResourceManager.GetString("ShoeboxDocListText", resourceCulture);
            }
        }
        
        internal static string ShoeboxDocListTile {
            get {
                return ResourceManager.GetString("ShoeboxDocListTile", resourceCulture);
            }
        }
        
        internal static string AttachToFolderSubTitle(string folder) {
            return string.Format(resourceCulture, ResourceManager.GetString("AttachToFolderSubTitle", resourceCulture), folder);
        }
        
        internal static string DeleteConfirm(string name) {
            return string.Format(resourceCulture, ResourceManager.GetString("DeleteConfirm", resourceCulture), name);
        }
        
        internal static string FileDropFailed(string message) {
            return string.Format(resourceCulture, ResourceManager.GetString("FileDropFailed", resourceCulture), message);
        }
        
        internal static string GetFileLinkTitle(string name) {
            return string.Format(resourceCulture, ResourceManager.GetString("GetFileLinkTitle", resourceCulture), name);
        }
        
        internal static string InboxDocumentOperationName(string folder) {
            return string.Format(resourceCulture, ResourceManager.GetString("InboxDocumentOperationName", resourceCulture), folder);
        }
        
        internal static string MoveDocumentSubTitle(string folder) {
            return string.Format(resourceCulture, ResourceManager.GetString("MoveDocumentSubTitle", resourceCulture), folder);
        }
        
        internal static string MultiDocDeleteConfirm(int count) {
            return string.Format(resourceCulture, ResourceManager.GetString("MultiDocDeleteConfirm", resourceCulture), count);
        }
        
        internal static string NoDeletePermission(string name) {
            return string.Format(resourceCulture, ResourceManager.GetString("NoDeletePermission", resourceCulture), name);
        }
        
        internal static string SendFileLinkTitle(string name) {
            return string.Format(resourceCulture, ResourceManager.GetString("SendFileLinkTitle", resourceCulture), name);
        }
    }
}
