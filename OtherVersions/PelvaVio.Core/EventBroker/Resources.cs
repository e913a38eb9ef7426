namespace PelvaVio.Core.EventBroker
{
	/// <summary>Localization warnings.</summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources
	{

		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("PelvaVio.Core.EventBroker.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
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

		internal static string ContextCanNotBeNull
		{
			get
			{
				return ResourceManager.GetString("ContextCanNotBeNull", resourceCulture);
			}
		}

        public static string EventInvokeErrorMessage(object _0, object _1)
        {
            return string.Format(resourceCulture, Resources.FormatStrings.EventInvokeErrorMessage, _0, _1);
        }

        public static string MethodToString(object _0, object _1)
        {
            return string.Format(resourceCulture, Resources.FormatStrings.MethodToString, _0, _1);
        }

        public static string TaskNotDisposed(object _0)
        {
            return string.Format(resourceCulture, Resources.FormatStrings.TaskNotDisposed, _0);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public static class FormatStrings
        {
            /// <summary>Looks up a localized string similar to Event '{0}' threw an exception handled by '{1}'.
            /// </summary>
            public static string EventInvokeErrorMessage
            {
                get
                {
                    return Resources.ResourceManager.GetString("EventInvokeErrorMessage", Resources.resourceCulture);
                }
            }

            /// <summary>Looks up a localized string similar to {0}.{1}.
            /// </summary>
            public static string MethodToString
            {
                get
                {
                    return Resources.ResourceManager.GetString("MethodToString", Resources.resourceCulture);
                }
            }

            /// <summary>Looks up a localized string similar to '{0}' was not disposed prior to finalization..
            /// </summary>
            public static string TaskNotDisposed
            {
                get
                {
                    return Resources.ResourceManager.GetString("TaskNotDisposed", Resources.resourceCulture);
                }
            }
        }
	}
}
