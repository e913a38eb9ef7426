/*
 * Wraps the c4dll.dll relation API. Each method passes the inherited integer relate handle to the
 * matching native relate4 function and returns that function's result unchanged. A relation comes
 * from a Data4 handle, through the constructor or init, or it is shared from another Relate4; the
 * parameterless constructor starts at handle 0. Both free overloads set the handle back to 0 after
 * releasing it, so the object needs init before it can be used again.
 */
using System;
using System.Runtime.InteropServices;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Utilities;

namespace CodeBase
{
	public class Relate4set:Relate4 
	{
		/// <summary>
		/// Handles cross into the native library as 32-bit integers (I4), and strings go as ANSI
		/// LPStr pointers.
		/// </summary>
		[DllImport("c4dll.dll")]
		private static extern int relate4bottom([MarshalAs(UnmanagedType.I4)] int relate4);

		[DllImport("c4dll.dll")]
		private static extern void relate4changed([MarshalAs(UnmanagedType.I4)] int relate4);

		/// <summary>
		/// The native count is unsigned, so it is exposed as UInt32.
		/// </summary>
		[DllImport("c4dll.dll")]
		private static extern UInt32 relate4count([MarshalAs(UnmanagedType.I4)] int relate4);

		[DllImport("c4dll.dll")]
		private static extern int relate4doAll([MarshalAs(UnmanagedType.I4)] int relate4);

		[DllImport("c4dll.dll")]
		private static extern int relate4eof([MarshalAs(UnmanagedType.I4)] int relate4);
		
		[DllImport("c4dll.dll")]
		private static extern int relate4free([MarshalAs(UnmanagedType.I4)] int relate4, int value);
		
		[DllImport("c4dll.dll")]
		private static extern int relate4init([MarshalAs(UnmanagedType.I4)] int data4);

		[DllImport("c4dll.dll")]
		private static extern int relate4lockAdd([MarshalAs(UnmanagedType.I4)] int relate4);

		[DllImport("c4dll.dll")]
		private static extern int relate4optimizeable([MarshalAs(UnmanagedType.I4)] int relate4);

		[DllImport("c4dll.dll")]
		private static extern int relate4querySet([MarshalAs(UnmanagedType.I4)] int relate4, [MarshalAs(UnmanagedType.LPStr)]string query);

		[DllImport("c4dll.dll")]
		private static extern int relate4skip([MarshalAs(UnmanagedType.I4)] int relate4, [MarshalAs(UnmanagedType.I4)] int l);

		[DllImport("c4dll.dll")]
		private static extern int relate4skipEnable([MarshalAs(UnmanagedType.I4)] int relate4, [MarshalAs(UnmanagedType.I4)] int doEnable);

		[DllImport("c4dll.dll")]
		private static extern int relate4sortSet([MarshalAs(UnmanagedType.I4)] int relate4, [MarshalAs(UnmanagedType.LPStr)]string sort);

		[DllImport("c4dll.dll")]
		private static extern int relate4top([MarshalAs(UnmanagedType.I4)] int relate4);
		
		/// <summary>
		/// Creates a native relation on the Data4's handle; unlike init, this constructor neither
		/// sets code4 nor reports an error code.
		/// </summary>
		public Relate4set(Data4 data) {
			relate = relate4init(data.dat());
		}

		public Relate4set()
		{
			relate = 0;
		}
		
		/// <summary>
		/// Copies only the integer handle, so this object and r drive the same native relation, and
		/// freeing through one of them affects the other.
		/// </summary>
		public Relate4set(Relate4 r) {
			relate = r.rl();
		}
		
		public int bottom() {
			return relate4bottom(relate);
		}
		
		public void changed() {
			relate4changed(relate);
		}
		
		public UInt32 count() {
			return relate4count(relate);
		}
		
		public int doAll() {
			return relate4doAll(relate);
		}
		
		public int eof() {
			return relate4eof(relate);
		}
		
		/// <summary>
		/// Frees with argument 0, the same as free(0), then sets relate to 0 so later calls do not
		/// pass the old handle.
		/// </summary>
		public int free()
		{
			int a = relate4free(relate, 0);
			relate = 0;
			return a;
		}
		
		public int free(int p) {
			int a = relate4free(relate, p);
			relate = 0;
			return a;
		}
		
		/// <summary>
		/// Overwrites any current handle without freeing it, stores the Data4's code4 context, then
		/// returns Error4.code4errorCode(code4, -5) as the status.
		/// </summary>
		public int init(Data4 data) {
			relate = relate4init(data.dat());
			code4 = data.cod();
			return Error4.code4errorCode(code4, -5);
		}
		
		public int lockAdd() {
			return relate4lockAdd(relate);
		}
		
		public int optimizeable() {
			return relate4optimizeable(relate);
		}
		
		public int querySet(string p) {
			return relate4querySet(relate, p);
		}
		
		public int skip(int n) {
			return relate4skip(relate, n);
		}
		
		/// <summary>
		/// Shorthand for skip(1).
		/// </summary>
		public int skip() {
			return relate4skip(relate, 1);
		}
		
		public int skipEnable(int doEnable) {
			return relate4skipEnable(relate, doEnable);
		}
		
		public int sortSet(string sort) {
			return relate4sortSet(relate, sort);
		}
		
		public int top() {
			return relate4top(relate);
		}
	}
} 
