namespace PelvaVio.Client.Import.Implementation {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {}

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    var temp = new global::System.Resources.ResourceManager("PelvaVio.Client.Import.Implementation.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string ClientIdColumn {
            get {
                return ResourceManager.GetString("ClientIdColumn", resourceCulture);
            }
        }
        internal static string ClientIdHeader {
            get {
                return ResourceManager.GetString("ClientIdHeader", resourceCulture);
            }
        }
        internal static string ClientImportFailedTitle {
            get {
                return ResourceManager.GetString("ClientImportFailedTitle", resourceCulture);
            }
        }
        internal static string DiscoveringClients {
            get {
                return ResourceManager.GetString("DiscoveringClients", resourceCulture);
            }
        }
        internal static string EndingImport {
            get {
                return ResourceManager.GetString("EndingImport", resourceCulture);
            }
        }

        internal static string FetchIntegrateQueueError {
            get {
                return ResourceManager.GetString("FetchIntegrateQueueError", resourceCulture);
            }
        }
        internal static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        internal static string ImportClientsSubtitle {
            get {
                return ResourceManager.GetString("ImportClientsSubtitle", resourceCulture);
            }
        }
        internal static string ImportClientsTitle {
            get {
                return ResourceManager.GetString("ImportClientsTitle", resourceCulture);
            }
        }
        internal static string ImportingClients {
            get {
                return ResourceManager.GetString("ImportingClients", resourceCulture);
            }
        }
        internal static string ImportProgress {
            get {
                return ResourceManager.GetString("ImportProgress", resourceCulture);
            }
        }

        internal static string MissingEmployeeVault {
            get {
                return ResourceManager.GetString("MissingEmployeeVault", resourceCulture);
            }
        }

        internal static string MissingUuidForIntegrationQueue {
            get {
                return ResourceManager.GetString("MissingUuidForIntegrationQueue", resourceCulture);
            }
        }
        
        internal static string NameColumn {
            get {
                return ResourceManager.GetString("NameColumn", resourceCulture);
            }
        }
        internal static string NameHeader {
            get {
                return ResourceManager.GetString("NameHeader", resourceCulture);
            }
        }
        internal static string StartingImport {
            get {
                return ResourceManager.GetString("StartingImport", resourceCulture);
            }
        }
        internal static string StatusColumn {
            get {
                return ResourceManager.GetString("StatusColumn", resourceCulture);
            }
        }
        internal static string StatusDiscovered {
            get {
                return ResourceManager.GetString("StatusDiscovered", resourceCulture);
            }
        }
        internal static string StatusHeader {
            get {
                return ResourceManager.GetString("StatusHeader", resourceCulture);
            }
        }
        internal static string StatusImported {
            get {
                return ResourceManager.GetString("StatusImported", resourceCulture);
            }
        }
        internal static string StatusImporting {
            get {
                return ResourceManager.GetString("StatusImporting", resourceCulture);
            }
        }

        public static string StatusClient(object _0, object _1)
        {
            return string.Format(resourceCulture, FormatStrings.StatusClient, _0, _1);
        }
        public static string StatusQueingTaxReturn(object _0, object _1)
        {
            return string.Format(resourceCulture, FormatStrings.StatusQueingTaxReturn, _0, _1);
        }
        public static string StatusTaxReturnQueued(object _0, object _1)
        {
            return string.Format(resourceCulture, FormatStrings.StatusTaxReturnQueued, _0, _1);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
        public static class FormatStrings {
            public static string StatusClient { get { return Resources.ResourceManager.GetString("StatusClient", resourceCulture); } }
            public static string StatusQueingTaxReturn { get { return Resources.ResourceManager.GetString("StatusQueingTaxReturn", resourceCulture); } }
            public static string StatusTaxReturnQueued { get { return Resources.ResourceManager.GetString("StatusTaxReturnQueued", resourceCulture); } }
        }
    }
}
