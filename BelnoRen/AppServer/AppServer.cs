/*
 * Builds the start-attempted, started and stopped messages for the application server from
 * embedded resources, and logs each one to the Windows event log as an Information entry before
 * returning its text. The nested FormatStrings class reads templates through a lazily created
 * ResourceManager. Each message method sends its entry through WriteEvent. The Culture value is
 * shared by resource lookup and formatting.
 */
#pragma warning disable 1591

namespace BelnoRen.AppServer
{
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class AppServer {
		/// <summary>
		/// Created on the first read of ResourceManager and reused after that.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal AppServer() {
		}
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				// Builds the manager only when none is cached yet; the base name must match the
				// embedded resources, or the first GetString call fails.
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelnoRen.AppServer", typeof(AppServer).Assembly);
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

		/// <summary>
		/// Always returns false and leaves exception null.
		/// </summary>
		public static bool TryCreateException(global::System.Int32 hResult, global::System.String message, out global::System.Exception exception)
		{
			exception = null;
			return false;
		}

		internal static readonly int EventFacilityId = 261;
		internal static readonly int EventCategoryId = 5;
		internal static readonly string EventLogName = "BelnoRen";
		internal static readonly string EventSourceName = "BelnoRenAppServer";

		/// <summary>
		/// Any failure in the logging call is swallowed, so a message method still returns its text
		/// when the event log cannot be written.
		/// </summary>
		internal static void WriteEvent(string eventLog, string eventSource, int category, System.Diagnostics.EventLogEntryType eventType, long eventId, object[] arguments, System.Exception error)
		{
			try
			{
				Messages.EventLogging.WriteEvent(eventLog, eventSource, category, eventType, eventId, arguments, error);
			}
			catch (System.Exception)
			{
				//Eat exceptions writing to the event log in the service...
			}
		}

/// <summary>
/// Each property looks up one template by key. A missing key gives null, which makes string.Format
/// in the message methods throw.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
public static class FormatStrings
{
	public static string AppServerStartAttempted
	{
		get { return ResourceManager.GetString("AppServerStartAttempted", resourceCulture); }
	}
	public static string AppServerStarted
	{
		get { return ResourceManager.GetString("AppServerStarted", resourceCulture); }
	}
	public static string AppServerStopped
	{
		get { return ResourceManager.GetString("AppServerStopped", resourceCulture); }
	}
}

		/// <summary>
		/// 0x41050001
		/// </summary>
		public static string AppServerStartAttempted()
		{
	
			global::System.String[] args = new global::System.String[0];
			// The id 1090846721 is the summary's 0x41050001 in decimal; the next two methods use
			// ids ending in 2 and 3.
			WriteEvent(EventLogName, EventSourceName, EventCategoryId, System.Diagnostics.EventLogEntryType.Information, 1090846721L, args, null);
			// With no arguments, formatting only turns doubled braces into single ones; a lone
			// brace throws FormatException.
			return string.Format(resourceCulture, FormatStrings.AppServerStartAttempted);
		}
		/// <summary>
		/// 0x41050002
		/// </summary>
		public static string AppServerStarted()
		{
	
			global::System.String[] args = new global::System.String[0];
			WriteEvent(EventLogName, EventSourceName, EventCategoryId, System.Diagnostics.EventLogEntryType.Information, 1090846722L, args, null);
			return string.Format(resourceCulture, FormatStrings.AppServerStarted);
		}
		/// <summary>
		/// 0x41050003
		/// </summary>
		public static string AppServerStopped()
		{
	
			global::System.String[] args = new global::System.String[0];
			WriteEvent(EventLogName, EventSourceName, EventCategoryId, System.Diagnostics.EventLogEntryType.Information, 1090846723L, args, null);
			return string.Format(resourceCulture, FormatStrings.AppServerStopped);
		}
	}
}
#pragma warning restore 1591
