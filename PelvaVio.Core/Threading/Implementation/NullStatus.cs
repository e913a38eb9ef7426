/*
 * Provides a status sink that accepts every report and discards it, and always reports no cancel
 * reason.
 */
#region

using System.Threading;
using PelvaVio.Core.Threading.Interfaces;


#endregion

namespace PelvaVio.Core.Threading.Implementation
{
#pragma warning disable 67
	public class NullStatus : IStatusComplete
	{
		public void ReportComplete( CompleteDetail details )
		{
		}

		public WaitHandle CancelHandle
		{
			get { return _cancel; }
		}

		public void ReportStatus( StatusDetail status )
		{
		}

		public void ReportProgress( ProgressDetail progress )
		{
		}

		public void ClearStatus()
		{
		}

		public void ReportError( ErrorDetail error )
		{
		}

		public void ReportData( object data )
		{
		}

		public CancelReason CancelReason
		{
			get { return CancelReason.None; }
		}

		/// <summary>
		/// Created unsignaled and never set here, so anything waiting on CancelHandle waits until
		/// its own timeout.
		/// </summary>
		private WaitHandle _cancel = new ManualResetEvent( false );
	}
#pragma warning restore 67
}
