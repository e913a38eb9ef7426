namespace PelvaVio.Client.SDK.Implementation {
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
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelvaVio.Client.SDK.Implementation.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SDK client id is missing. Call Unlock with the client id you were given..
        /// </summary>
        internal static string InvalidSDKClientId {
            get {
                return ResourceManager.GetString("InvalidSDKClientId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The SDK client id {0} does not match the client id {1} this program was unlocked with..
        /// </summary>
        internal static string MissmatchedSDKClientId(object clientId, object unlockedClientId) {
            return string.Format(resourceCulture, ResourceManager.GetString("MissmatchedSDKClientId", resourceCulture), clientId, unlockedClientId);
        }
    }
}
