namespace PelvaVio.Client.DataModel {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelvaVio.Client.DataModel.Resources", typeof(Resources).Assembly);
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
        
        internal static string DeniedAccessEmployeeVault {
            get {
                return ResourceManager.GetString("DeniedAccessEmployeeVault", resourceCulture);
            }
        }
        
        internal static string DeniedAccessToIntegrationQueue {
            get {
                return ResourceManager.GetString("DeniedAccessToIntegrationQueue", resourceCulture);
            }
        }
        
        internal static string MissingEmployeeVault {
            get {
                return ResourceManager.GetString("MissingEmployeeVault", resourceCulture);
            }
        }
        
        internal static string MissingIntegrationQueueFolder {
            get {
                return ResourceManager.GetString("MissingIntegrationQueueFolder", resourceCulture);
            }
        }
        
        internal static string PusherConnected {
            get {
                return ResourceManager.GetString("PusherConnected", resourceCulture);
            }
        }
        
        internal static string PusherNotConnected {
            get {
                return ResourceManager.GetString("PusherNotConnected", resourceCulture);
            }
        }
        
        internal static string PusherNotConnectedContactSupport {
            get {
                return ResourceManager.GetString("PusherNotConnectedContactSupport", resourceCulture);
            }
        }
        
        internal static string TransferDownload {
            get {
                return ResourceManager.GetString("TransferDownload", resourceCulture);
            }
        }
        
        internal static string TransferUpload {
            get {
                return ResourceManager.GetString("TransferUpload", resourceCulture);
            }
        }
        
        public static string DownloadDescription(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.DownloadDescription, _0);
        }
        
        public static string PausedTransferChunckComplete(object _0, object _1, object _2) {
            return string.Format(resourceCulture, Resources.FormatStrings.PausedTransferChunckComplete, _0, _1, _2);
        }
        
        public static string TransferCancelled(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferCancelled, _0);
        }
        
        public static string TransferChunckComplete(object _0, object _1, object _2) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferChunckComplete, _0, _1, _2);
        }
        
        public static string TransferComplete(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferComplete, _0);
        }
        
        public static string TransferFailed(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferFailed, _0);
        }
        
        public static string TransferResuming(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferResuming, _0);
        }
        
        public static string TransferStarted(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferStarted, _0);
        }
        
        public static string TransferTitle(object _0, object _1) {
            return string.Format(resourceCulture, Resources.FormatStrings.TransferTitle, _0, _1);
        }
        
        public static string UploadDescription(object _0) {
            return string.Format(resourceCulture, Resources.FormatStrings.UploadDescription, _0);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public static class FormatStrings {
            
            public static string DownloadDescription {
                get {
                    return Resources.ResourceManager.GetString("DownloadDescription", Resources.resourceCulture);
                }
            }
            
            public static string PausedTransferChunckComplete {
                get {
                    return Resources.ResourceManager.GetString("PausedTransferChunckComplete", Resources.resourceCulture);
                }
            }
            
            public static string TransferCancelled {
                get {
                    return Resources.ResourceManager.GetString("TransferCancelled", Resources.resourceCulture);
                }
            }
            
            public static string TransferChunckComplete {
                get {
                    return Resources.ResourceManager.GetString("TransferChunckComplete", Resources.resourceCulture);
                }
            }
            
            public static string TransferComplete {
                get {
                    return Resources.ResourceManager.GetString("TransferComplete", Resources.resourceCulture);
                }
            }
            
            public static string TransferFailed {
                get {
                    return Resources.ResourceManager.GetString("TransferFailed", Resources.resourceCulture);
                }
            }
            
            public static string TransferResuming {
                get {
                    return Resources.ResourceManager.GetString("TransferResuming", Resources.resourceCulture);
                }
            }
            
            public static string TransferStarted {
                get {
                    return Resources.ResourceManager.GetString("TransferStarted", Resources.resourceCulture);
                }
            }
            
            public static string TransferTitle {
                get {
                    return Resources.ResourceManager.GetString("TransferTitle", Resources.resourceCulture);
                }
            }
            
            public static string UploadDescription {
                get {
                    return Resources.ResourceManager.GetString("UploadDescription", Resources.resourceCulture);
                }
            }
        }
    }
}
