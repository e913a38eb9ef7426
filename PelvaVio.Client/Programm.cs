using System;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Client;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utilities;
using PelvaVio.Core.Win32;
using BelnoRen;

namespace PelvaVio
{
	public static class Program
	{
		private const double FrameworkVersion = 2d;
		private const int FrameworkServicePackMinValue = 1;

		static bool ShowDesktop = false, ShowUI = false, launchPortal = false;

		private static ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

		private static readonly Version RequiredVersion = new Version(4, 0, 0, 0);

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		[SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity")]
		public static int Main(string[] args)
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(DomainUnhandledException);

			try
			{
				Environment.ExitCode = RunBelnoRen(args);
			}
			catch (ThreadAbortException)
			{
				Environment.ExitCode = 2;
			}
			catch (Exception ex)
			{
				DomainUnhandledException(null,
					new UnhandledExceptionEventArgs(ex, true));
			}

			return Environment.ExitCode;
		}

		private static void DomainUnhandledException(Object sender,
			UnhandledExceptionEventArgs e)
		{
			try
			{
				Exception ex = e.ExceptionObject as Exception ?? new ApplicationException();
				BelnoRenException sve = ex as BelnoRenException ?? new UnknownException(ex.Message, ex);
				Logger.Fatal((sve));
				sve.LogToEventLog(EventSources.Both);
				MessageBox.Show(ex.Message, ex.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch
			{ }//swallow
			Environment.ExitCode = 1;
		}

		[SuppressMessage("Microsoft.Reliability", "CA2002:DoNotLockOnObjectsWithWeakIdentity")]
		private static int RunBelnoRen(string[] args)
		{
			int realArgsCount = args.Length;		//Determine if there are any "real" arguments (e.g., /noupdate)
			string value;
			ShowUI = ArgumentList.Remove(ref args, "launch", out value);
			ShowDesktop = ArgumentList.Remove(ref args, "desktop", out value);
			launchPortal = ArgumentList.Remove(ref args, "portal", out value);
			ArgumentList.Remove(ref args, "SVEnvironment", out value);

			if (ArgumentList.Remove(ref args, "PelvaVioDomainPrefix", out value))
				ConfigManager.Instance.SetTransientAppProperty("PelvaVioDomainPrefix", value);

			// Prevent multiple instances to run per user.
			using (Mutex mtxRunning = new Mutex(false, CurrentUser.MakeName(typeof(Program).FullName)))
			{
				bool obtained = false;
				try
				{
					obtained = mtxRunning.WaitOne(100, false);
				}
				catch (AbandonedMutexException)
				{
					obtained = true;
				}
				if (!obtained)
				{
					if (ShowUI || realArgsCount == 0)
						if (SetSignal(mtxRunning, @"event://PelvaVio/BelnoRenHome"))
							return 0;

					if (ShowDesktop)
						if (SetSignal(mtxRunning, @"event://PelvaVio/ShowClientViewEvent", false))
							return 0;

					if (launchPortal)
						if (SetSignal(mtxRunning, @"event://PelvaVio/BelnoRenWebSiteRequest"))
							return 0;

					try
					{
						using (Semaphore waitForExit = Semaphore.OpenExisting(CurrentUser.WaitForExitSemaphore))
							waitForExit.Release();
					}
					catch (SemaphoreFullException)
					{ } //swallow
					catch (WaitHandleCannotBeOpenedException)
					{ } // swallow

					try
					{
						if (!mtxRunning.WaitOne(120 * 1000, false))
							throw new BelnoRen.Client.PelvaVioNotRespondingException();
						obtained = true;
					}
					catch (AbandonedMutexException)
					{
						obtained = true;
					}
				}

				try
				{
					BindErrorHandlers();

					if (ArgumentList.Remove(ref args, "regserver", out value)
						|| ArgumentList.Remove(ref args, "register", out value))
						return Registration.RegisterAll(args);

					if (ArgumentList.Remove(ref args, "unregserver", out value)
						|| ArgumentList.Remove(ref args, "unregister", out value))
						return Registration.UnregisterAll(args);

					if (!AssertFrameworkVersion())
						return -1;	//bad version

					var ssubHost = new ApplicationExecution(EntryPoint,
						ServiceLocation.Client, ServiceConfiguration.Production,
						ApplicationExecution.Options.UpgradeSettingsAndRestart);
					return ssubHost.Execute(args);
				}
				finally
				{
					UnbindErrorHandlers();
					mtxRunning.ReleaseMutex();
				}
			}
		}

		private static bool SetSignal(Mutex mtxRunning, string signalName, bool autoEvent = true)
		{
			bool created;
			do
			{
				using (var evt = new EventWaitHandle(false, autoEvent ? EventResetMode.AutoReset : EventResetMode.ManualReset, signalName, out created))
				{
					if (!created)
					{
						evt.Set();
						return true;
					}
				}

				try
				{
					if (mtxRunning.WaitOne(1000, false))
					{
						mtxRunning.ReleaseMutex();
						return false;
					}
				}
				catch (AbandonedMutexException)
				{
					mtxRunning.ReleaseMutex();
					return false;
				}

			} while (true);
		}

		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private static int EntryPoint(string[] args)
		{
			try
			{
				IPluginManager plugins = ServiceManager.Instance.Get<IPluginManager>();
				try
				{
					if (!plugins.Start(Application.ExecutablePath, args))
						return 0;

					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					using (var frm = new MainForm(args))
					{
						if (ShowUI)
							frm.Load += (sender, e) => RequestBelnoRenHomeEventArgs.Publish(sender);
						else if (ShowDesktop)
							frm.Load += (sender, e) => { using (var mtxRunning = new Mutex()) SetSignal(mtxRunning, @"event://PelvaVio/ShowClientViewEvent", false); };
						else if (launchPortal)
							frm.Load += (sender, e) => RequestBelnoRenWebSiteEventArgs.Publish(sender);

						Application.Run(frm);
					}
				}
				catch (ThreadAbortException)
				{
					throw;
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e.ToString());
					throw;
				}
			}
			finally
			{
				ServiceManager.Instance.Get<IPluginManager>().Stop();
				Application.ThreadException -= Application_ThreadException;
				ExceptionHandling.Instance.OnErrors -= Instance_OnErrors;
			}
			return 0;
		}

		public static void BindErrorHandlers()
		{
			ExceptionHandling.Instance.OnErrors += Instance_OnErrors;
			Application.ThreadException += Application_ThreadException;
		}

		public static void UnbindErrorHandlers()
		{
			ExceptionHandling.Instance.OnErrors -= Instance_OnErrors;
			Application.ThreadException -= Application_ThreadException;
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			ExceptionHandling.Instance.OnError("Unexpected Exception", e.Exception);
		}

		private static void Instance_OnErrors(object sender, ExceptionEventArgs args)
		{
			if (args.Blocking)
				_threaded_show_error(args);
			else
				new Thread(_threaded_show_error).Start(args);
		}

		private static void _threaded_show_error(object args)
		{
			var errDisplay = new ErrorHandling((ExceptionEventArgs)args);
			try { errDisplay.ShowDialog(); }
			catch { }
		}

		private static bool AssertFrameworkVersion()
		{
			if ("false" == ConfigurationManager.AppSettings["AssertFrameworkVersion"])
				return true; //dev config

			string clr = RuntimeEnvironment.GetSystemVersion();
			Match m = Regex.Match(clr, @"(?<=^v)\d{1,9}(\.\d{1,9})+$");
			if (m.Success)
			{
				Version version = new Version(m.Value);
				if (RequiredVersion > version)
					return ShowVersionError();
			}

			bool hasSp1;
			try
			{
				CheckForSp1.Assert();
				hasSp1 = true;
			}
			catch (Exception e)
			{
				Logger.Error(e);
				hasSp1 = false;
			}

			if (!hasSp1)
			{
				new ErrorHandling(
					ResourceStrings.MissingFrameworkServicePackTitle,
					ResourceStrings.MissingFrameworkServicePackMessage(FrameworkServicePackMinValue, FrameworkVersion),
					false)
					.ShowDialog();
				return false;
			}

			return true;
		}

		private static bool ShowVersionError()
		{
			try
			{
				ShowInstallNetVersion();
			}
			catch
			{ }//Swallow
			return false;
		}

		private static void ShowInstallNetVersion()
		{
			DialogResult result = MessageBox.Show(null,
				string.Format("BelnoRen requires the Microsoft .NET Framework {0}.\r\nWould you like to install now?", RequiredVersion.ToString(2)),
				".NET Framework Upgrade", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

			if (result == DialogResult.OK)
				Process.Start("https://go.microsoft.com/fwlink/?LinkId=181011");
		}
	}

	internal class CheckForSp1
	{
		public static void Assert()
		{ TestForDateTimeOffset.Assert(); }

		private static class TestForDateTimeOffset
		{
			public static void Assert()
			{
				DateTimeOffset time = DateTimeOffset.Now;
				time.ToString(); GC.KeepAlive(time);
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	class ResourceStrings
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal ResourceStrings()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelvaVio.ResourceStrings", typeof(ResourceStrings).Assembly);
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
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string MissingFrameworkServicePackTitle {
			get {
				return ResourceManager.GetString("MissingFrameworkServicePackTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string ShutdownStatus {
			get {
				return ResourceManager.GetString("ShutdownStatus", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string ShutdownStatusText {
			get {
				return ResourceManager.GetString("ShutdownStatusText", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string AdministratorToInstallUpdate {
			get {
				return ResourceManager.GetString("AdministratorToInstallUpdate", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string BallonTipTitle {
			get {
				return ResourceManager.GetString("BallonTipTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string BallonTipTitleError {
			get {
				return ResourceManager.GetString("BallonTipTitleError", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string BallonTipTitleWarning {
			get {
				return ResourceManager.GetString("BallonTipTitleWarning", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string BelnoRenClientUpdaterSubText {
			get {
				return ResourceManager.GetString("BelnoRenClientUpdaterSubText", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string BelnoRenClientUpdaterText {
			get {
				return ResourceManager.GetString("BelnoRenClientUpdaterText", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string CheckingLocalUpdate {
			get {
				return ResourceManager.GetString("CheckingLocalUpdate", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string DownloadStatusTitle {
			get {
				return ResourceManager.GetString("DownloadStatusTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string ErrorTitle {
			get {
				return ResourceManager.GetString("ErrorTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string LocalPackageDeleted {
			get {
				return ResourceManager.GetString("LocalPackageDeleted", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string NetworkStatusAvailable {
			get {
				return ResourceManager.GetString("NetworkStatusAvailable", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string NetworkStatusTitle {
			get {
				return ResourceManager.GetString("NetworkStatusTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string NetworkStatusUnavailable {
			get {
				return ResourceManager.GetString("NetworkStatusUnavailable", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string NotConnected {
			get {
				return ResourceManager.GetString("NotConnected", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string NotSignedIn {
			get {
				return ResourceManager.GetString("NotSignedIn", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string OptionsSubTitle {
			get {
				return ResourceManager.GetString("OptionsSubTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string OptionsTitle {
			get {
				return ResourceManager.GetString("OptionsTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string PackageVerified {
			get {
				return ResourceManager.GetString("PackageVerified", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string QueryingUpdateInformation {
			get {
				return ResourceManager.GetString("QueryingUpdateInformation", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string SignedIn {
			get {
				return ResourceManager.GetString("SignedIn", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string StartingDownload {
			get {
				return ResourceManager.GetString("StartingDownload", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string StatusTitle {
			get {
				return ResourceManager.GetString("StatusTitle", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string VerifiedNoUpdateRequired {
			get {
				return ResourceManager.GetString("VerifiedNoUpdateRequired", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.String.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal static string WhatsNewLink {
			get {
				return ResourceManager.GetString("WhatsNewLink", resourceCulture);
			}
		}

		public static string MissingFrameworkServicePackMessage(int splevel, double framework)
		{
			return string.Format(resourceCulture, ResourceStrings.FormatStrings.MissingFrameworkServicePackMessage_int_splevel__double_framework_, new object[] {
							splevel,
							framework});
		}

		public static string FileDownloadedFormat(string fileName)
		{
			return string.Format(resourceCulture, ResourceStrings.FormatStrings.FileDownloadedFormat_string_fileName_, new object[] {
							fileName});
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("CSharpTest.Net.Generators", "2.0")]
		[global::System.Diagnostics.DebuggerStepThroughAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static class FormatStrings
		{
			public static string FileDownloadedFormat_string_fileName_ {
				get {
					return ResourceManager.GetString("FileDownloadedFormat(string fileName)", resourceCulture);
				}
			}
			public static string MissingFrameworkServicePackMessage_int_splevel__double_framework_ {
				get {
					return ResourceManager.GetString("MissingFrameworkServicePackMessage(int splevel, double framework)", resourceCulture);
				}
			}
		}
	}
}
