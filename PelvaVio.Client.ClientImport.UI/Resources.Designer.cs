namespace PelvaVio.Client.ClientImport.UI {
    /// <summary>
    /// The import wizard's own strings (Resources.resx beside this file).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PelvaVio.Client.ClientImport.UI.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static string ErrorNoValidAccount {
            get { return ResourceManager.GetString("ErrorNoValidAccount", resourceCulture); }
        }
        
        internal static string ErrorNoValidAccountDetails {
            get { return ResourceManager.GetString("ErrorNoValidAccountDetails", resourceCulture); }
        }
        
        internal static string ErrorNoValidProducts {
            get { return ResourceManager.GetString("ErrorNoValidProducts", resourceCulture); }
        }
        
        internal static string ErrorNoValidProductsDetails {
            get { return ResourceManager.GetString("ErrorNoValidProductsDetails", resourceCulture); }
        }
        
        internal static string ErrorProductAccountInfo {
            get { return ResourceManager.GetString("ErrorProductAccountInfo", resourceCulture); }
        }
        
        internal static string ImportClientsSubtitle {
            get { return ResourceManager.GetString("ImportClientsSubtitle", resourceCulture); }
        }
        
        internal static string ImportClientsTitle {
            get { return ResourceManager.GetString("ImportClientsTitle", resourceCulture); }
        }
    }
}
