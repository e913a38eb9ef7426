namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// Provides common task types that can be subscribed to.
	/// </summary>
    public sealed class CommonTasks
    {
		/// <summary>
		/// The name is the task's identity: Equals, GetHashCode, ToString and the string conversion
		/// all use it. Two instances with the same name compare equal, so each name below must stay
		/// unique.
		/// </summary>
		private readonly string Name;
		/// <summary>
		/// The constructor is private, so the static fields below are the only instances.
		/// </summary>
		private CommonTasks(string myName)
		{
			Name = myName;
		}

	    /// <summary>
	    /// Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
	    /// </summary>
	    /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>.</param>
	    /// <returns>
	    /// true if the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>; otherwise, false.
	    /// </returns>
	    public override bool Equals(object obj)
	    {
	        // Comparison is by name, not by reference. Any other object type falls back to
	        // reference equality, so it never equals a CommonTasks.
	        return obj is CommonTasks ? Name == ((CommonTasks) obj).Name : base.Equals(obj);
	    }

	    /// <summary>
	    /// The hash uses the same name as Equals, so equal tasks hash alike when used as dictionary
	    /// keys.
	    /// </summary>
	    public override int GetHashCode()
	    {
	        return Name.GetHashCode();
	    }

	    /// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Lets a task be passed wherever a string key is expected. The task must not be null,
		/// because the conversion dereferences it.
		/// </summary>
		public static implicit operator string(CommonTasks task)
		{
			return task.Name;
		}

		/// <summary>
		/// Used to notify the user when a task has completed or is running.
		/// </summary>
		public static readonly CommonTasks Notifier = new CommonTasks("Notifier");

		/// <summary>
		/// Used to initiate the document list display.
		/// </summary>
		public static readonly CommonTasks DocList = new CommonTasks("View Document List");

		/// <summary>
		/// Used to initiate the inbox manager display.
		/// </summary>
		public static readonly CommonTasks InboxManager = new CommonTasks("View Inbox Manager");

		/// <summary>
		/// Used to trigger a scan from a scanner and move directly to upload.
		/// </summary>
		public static readonly CommonTasks ScanNow = new CommonTasks("Scan Document");

		/// <summary>
		/// Used to trigger a scan from a scanner and composit into a PDF file.
		/// </summary>
		public static readonly CommonTasks ScanToPDF = new CommonTasks("Scan To PDF");

		public static readonly CommonTasks Attach = new CommonTasks("Attach Document");

		public static readonly CommonTasks AttachInbox = new CommonTasks("Attach Document To Inbox");

		public static readonly CommonTasks OpenFile = new CommonTasks("Open File");

		public static readonly CommonTasks SaveFile = new CommonTasks("Save File");

		public static readonly CommonTasks NoteEdit = new CommonTasks("Note Edit");

		public static readonly CommonTasks AutomaticBackup = new CommonTasks("Automatic Backup");

		public static readonly CommonTasks FileBackup = new CommonTasks("File Backup");

		public static readonly CommonTasks FileRestore = new CommonTasks("File Restore");

		public static readonly CommonTasks TransferStatus = new CommonTasks("Transfer Status");

		public static readonly CommonTasks ChangeOptions = new CommonTasks("Change Options");

		public static readonly CommonTasks AboutBox = new CommonTasks("About");

		public static readonly CommonTasks CheckForUpdates = new CommonTasks("Check For Updates");

		public static readonly CommonTasks ErrorReportDlg = new CommonTasks("Error Report");

		public static readonly CommonTasks ClientNotify = new CommonTasks("Client Notifications");

		public static readonly CommonTasks SignupNotification = new CommonTasks("Signup Notification");

		public static readonly CommonTasks BelnoRenHome = new CommonTasks("BelnoRen Home");

		public static readonly CommonTasks ClientSignup = new CommonTasks("Client Signup");

		public static readonly CommonTasks ScanSnapProfileMaker = new CommonTasks("ScanSnap Profile Maker");

		public static readonly CommonTasks CanonJobAutomation = new CommonTasks("Canon Job Automation");

		public static readonly CommonTasks ImportClients = new CommonTasks("Import Clients");

		public static readonly CommonTasks FileRouter = new CommonTasks("File Router");

		public static readonly CommonTasks QBReport = new CommonTasks("QuickBook Report");

		public static readonly CommonTasks UploadTaggedDocument = new CommonTasks("Route Tagged Document");
	}
}
