namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal Resources()
        {
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("PelvaVio.Client.Integration.QuickBooks.Implementation.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   CSharpTest.Net.Generators.FormatString.Generator
        /// </summary>
        public static string InboxAutoDescription(object _0,object _1) { return global::System.String.Format(resourceCulture, Resources.FormatStrings.InboxAutoDescription, _0,_1); }
        /// <summary>
        ///   CSharpTest.Net.Generators.FormatString.Generator
        /// </summary>
        public static string InboxDocumentAutoName(object _0) { return global::System.String.Format(resourceCulture, Resources.FormatStrings.InboxDocumentAutoName, _0); }
        
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
        public static class FormatStrings {
            
            public static string InboxAutoDescription {
                get { return global::PelvaVio.Client.Integration.QuickBooks.Implementation.Resources.ResourceManager.GetString("InboxAutoDescription", global::PelvaVio.Client.Integration.QuickBooks.Implementation.Resources.resourceCulture);
                    }
            }
            
            public static string InboxDocumentAutoName {
                get { return global::PelvaVio.Client.Integration.QuickBooks.Implementation.Resources.ResourceManager.GetString("InboxDocumentAutoName", global::PelvaVio.Client.Integration.QuickBooks.Implementation.Resources.resourceCulture);
                    }
            }
        }
    }
}
