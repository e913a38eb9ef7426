/*
 * Describes a running QuickBooks host. The main window is located lazily, and a message is posted
 * to it once hooking completes. QBWindowUtils recognises QuickBooks main windows by their exact
 * window class "MauiFrame" and enumerates all top-level windows to collect them. When several
 * exist, it picks the first whose title contains the host's product name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Client.Common.UI;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.QuickBooks
{
    internal class QBHostInfo : HostInfo
    {
        /// <summary>
        /// Zero means the window has not been found yet, and the HWnd getter fills it in.
        /// </summary>
        private IntPtr _hwnd = IntPtr.Zero;
        /// <summary>
        /// Optional separate target for PostDetails; zero means the main window is used instead.
        /// </summary>
        private IntPtr _hwndPostDetail = IntPtr.Zero;

        public QBHostInfo(IntPtr hwnd, IntPtr hwndPostDetail, string applicationType, string productName, int majorVersion, int minorVersion, string country) :
			base(applicationType, productName, majorVersion, minorVersion, country)
        {
            _hwnd = hwnd;
            _hwndPostDetail = hwndPostDetail;
        }
        
        public override IntPtr HWnd
        {
            get
            {
                // The search repeats on every access while the handle is still zero, so a window
                // that appears later is picked up. Once a handle is found it is kept, even if that
                // window later closes.
                if (_hwnd == IntPtr.Zero)
                {
					_hwnd = QBWindowUtils.FindQBWindow(this);
                }

                return _hwnd;
            }
        }

        public override void OnHookComplete()
        {
            // An error is reported only when the hook UI is missing on the window and the context
            // manager has this host open. In every other case, including a missing UI for a host
            // that is not open, the details are posted.
            if (!QBWindowUtils.IsUIRegisteredOnHWND(this.HWnd)
                && ServiceManager.Instance.Get<IContextManager>().IsOpen(this))
            {
                ExceptionHandling.Instance.OnErrorAsync(Resources.UnableToConnectUI, new Exception());
            }
            else
            {
                this.PostDetails();
            }
        }

        public override void PostDetails()
        {
            IntPtr wnd = _hwndPostDetail;
            if (wnd == IntPtr.Zero)
            {
                wnd = this.HWnd;
            }
            // If neither handle is known, nothing is posted. PostMessage queues the message
            // without waiting for it to be handled.
            if (wnd != IntPtr.Zero)
            {
                Win32.PostMessage(wnd, 7006, 0, 7006);
            }
        }
    }

	internal static class QBWindowUtils
	{
        public static readonly string QB_MAIN_WINDOW_CLASS = "MauiFrame";

		[DllImport("PelvaVio.Client.Toolbar.UI.Hook.dll", CallingConvention = CallingConvention.StdCall)]
		public extern static bool IsUIRegisteredOnHWND(IntPtr hWnd);

		[DllImport("PelvaVio.Client.Toolbar.UI.Hook.dll", CallingConvention = CallingConvention.StdCall)]
		public extern static bool PushRefreshMenuOnHWND(IntPtr hWnd);

		/// <summary>
		/// Any exception, including one from converting the handle with ToInt32, results in false.
		/// </summary>
		public static bool IsQBWindow(IntPtr hwnd)
		{
			try
			{
				if (hwnd != IntPtr.Zero)
				{
					StringBuilder lpszClass = new StringBuilder(256);
					Win32.GetClassName(hwnd.ToInt32(), lpszClass, lpszClass.Capacity);
					// Equals is an ordinal, case-sensitive comparison, so only an exact
					// "MauiFrame" class name matches.
					if (lpszClass.Length > 0 && lpszClass.ToString().Equals(QB_MAIN_WINDOW_CLASS))
					{
						return true;
					}
				}
			}
			catch { }

			return false;
		}

		/// <summary>
		/// Returns zero when no window matches and the only handle when there is one. With several,
		/// a window whose title read fails is logged and skipped. For example, with ProductName
		/// "Accountant" and titles "A - Pro" and "B - Accountant", the second window is returned;
		/// with no title match, the first enumerated handle is returned.
		/// </summary>
		public static IntPtr FindQBWindow(HostInfo host)
		{
            // When QuickBooks is open in multiple instances, pick the window whose title contains the product name
            List<IntPtr> mainWindows = new List<IntPtr>(new FindWindows(QB_MAIN_WINDOW_CLASS));

            if (mainWindows.Count == 0)
            {
                return IntPtr.Zero;
            }

            if (mainWindows.Count == 1)
            {
                return mainWindows[0];
            }

            // we have more than one instance, determine which is the correct instance to tie to
            IntPtr returnWindow = mainWindows[0];

            foreach (IntPtr window in mainWindows)
            {
                string windowText = null;
                try
                {
                    windowText = Win32.GetWindowText(window);
                }
                catch (Exception ex)
                {
                    Logger.Warn("Unable to get title", ex);
                }

                if (windowText != null && windowText.IndexOf(host.ProductName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return window;
                }
            }

            return returnWindow;
		}

		#region FindWindows Helper

		/// <summary>
		/// Searches for all Windows on the system with a specified class name using EnumWidows.
		/// </summary>
		private class FindWindows : System.Collections.Generic.IEnumerable<IntPtr>
		{
			/// <summary>Window class name to find</summary>
			private readonly string _windowToFind;
			/// <summary>All handles to windows with specified class name</summary>
			private List<IntPtr> _windowHandles = new List<IntPtr>();

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="windowToFind"></param>
			public FindWindows(string windowToFind)
			{
				this._windowToFind = windowToFind;
				// Enumeration runs entirely inside the constructor, so the handle list is complete
				// before any caller iterates it.
				FindInstances();
			}

			/// <summary>
			/// Does the EnumWidows call.
			/// </summary>
			private void FindInstances()
			{
				// EnumWindows calls the callback synchronously once for each top-level window
				// before it returns.
				Win32.EnumWindows(new Win32.MsgrCallBack(this.EnumWindowCallBack), 0);
			}

			/// <summary>
			/// Call back function used by EnumWindows, performs the per-window comparison.
			/// </summary>
			/// <param name="hwnd"></param>
			/// <param name="lParam"></param>
			/// <returns></returns>
			private bool EnumWindowCallBack(int hwnd, int lParam)
			{
				IntPtr target = (IntPtr)hwnd;

				StringBuilder lpszClass = new StringBuilder(256);
				Win32.GetClassName(hwnd, lpszClass, lpszClass.Capacity);

				if (lpszClass.Length > 0 && lpszClass.ToString().Equals(this._windowToFind))
				{
					this._windowHandles.Add(target);
				}

				// Returning true keeps the enumeration going, so every top-level window is checked
				// rather than stopping at the first match.
				return true;
			}

			#region IEnumerable Members

			public IEnumerator<IntPtr> GetEnumerator()
			{
				return this._windowHandles.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this._windowHandles.GetEnumerator();
			}

			#endregion
		}

		#endregion

        private static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
	}
}
