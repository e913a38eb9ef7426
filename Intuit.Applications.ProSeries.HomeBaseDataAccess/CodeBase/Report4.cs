/*
 * Wraps the c4dll.dll report API around a single integer report handle. retrieve loads a report
 * through a Code4 context and stores the handle. doReport, parent, printerSelect and toScreen then
 * forward that handle to native calls, and free releases it and sets it back to 0.
 */
using System;
using System.Runtime.InteropServices;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

namespace CodeBase
{
	public class Report4:Error4
	{
		[DllImport("c4dll.dll")]
		private static extern int report4do([MarshalAs(UnmanagedType.I4)] int report4);

		[DllImport("c4dll.dll")]
		private static extern void report4freeLow([MarshalAs(UnmanagedType.I4)] int report4, 
			[MarshalAs(UnmanagedType.I4)] int freeRelate, 
			[MarshalAs(UnmanagedType.I4)] int closeFiles, 
			[MarshalAs(UnmanagedType.I4)] int printerFree);

		[DllImport("c4dll.dll")]
		private static extern int report4parent([MarshalAs(UnmanagedType.I4)] int report4, [MarshalAs(UnmanagedType.I4)] int hWnd);

		[DllImport("c4dll.dll")]
		private static extern void report4printerSelect([MarshalAs(UnmanagedType.I4)] int report4);

		[DllImport("c4dll.dll")]
		private static extern int report4retrieve([MarshalAs(UnmanagedType.I4)] int code4, [MarshalAs(UnmanagedType.LPStr)]string fileName, 
			[MarshalAs(UnmanagedType.I4)] int openFiles, [MarshalAs(UnmanagedType.LPStr)] string dataPath);

		[DllImport("c4dll.dll")]
		private static extern int report4toScreen([MarshalAs(UnmanagedType.I4)] int report4, [MarshalAs(UnmanagedType.I4)] int toScreen);
		
		/// <summary>
		/// Native report handle; it is 0 before retrieve and after free.
		/// </summary>
		protected int report;
		
		public Report4()
		{
			report = 0;
		}
		
		public int doReport() {
			return report4do(report);
		}
		
		/// <summary>
		/// Always passes 1 for printerFree, which leaves only the relation and file flags to the
		/// caller.
		/// </summary>
		public void free(int freeRelate, int closeFiles)
		{
			report4freeLow(report, freeRelate, closeFiles, 1);
			report = 0;
		}
		
		/// <summary>
		/// IntPtr.ToInt32 throws OverflowException in a 64-bit process when the handle value does
		/// not fit in 32 bits.
		/// </summary>
		public int parent(System.IntPtr handle) {
			return report4parent(report, handle.ToInt32());
		}
		
		public void printerSelect() {
			report4printerSelect(report);
		}
		
		/// <summary>
		/// Stores the returned handle but returns code4.errorCode, so callers test that value to
		/// detect failure.
		/// </summary>
		public int retrieve(ref Code4 code4, string fileName, int openFiles, string dataPath)
		{
			report = report4retrieve(code4.cod(), fileName, openFiles, dataPath);
			return code4.errorCode;
		}
		
		public int toScreen(int toScreen) {
			return report4toScreen(report, toScreen);
		}
	}
} 
