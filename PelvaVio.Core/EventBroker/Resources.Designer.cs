using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace PelvaVio.Core.EventBroker
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager("PelvaVio.Core.EventBroker.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ContextCanNotBeNull
        {
            get { return ResourceManager.GetString("ContextCanNotBeNull", resourceCulture); }
        }

        public static string EventInvokeErrorMessage(object _0, object _1)
        {
            return string.Format(resourceCulture, FormatStrings.EventInvokeErrorMessage, _0, _1);
        }

        public static string MethodToString(object _0, object _1)
        {
            return string.Format(resourceCulture, FormatStrings.MethodToString, _0, _1);
        }

        public static string TaskNotDisposed(object _0)
        {
            return string.Format(resourceCulture, FormatStrings.TaskNotDisposed, _0);
        }

        [GeneratedCode("CSharpTest.Net.Generators", "2.12.810.409")]
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        public static class FormatStrings
        {
            public static string EventInvokeErrorMessage
            {
                get { return Resources.ResourceManager.GetString("EventInvokeErrorMessage", Resources.resourceCulture); }
            }

            public static string MethodToString
            {
                get { return Resources.ResourceManager.GetString("MethodToString", Resources.resourceCulture); }
            }

            public static string TaskNotDisposed
            {
                get { return Resources.ResourceManager.GetString("TaskNotDisposed", Resources.resourceCulture); }
            }
        }
    }
}
