/*
 * Presents a fixed set of uploaded document ids as an ordinal list. Its ContextDocument entries
 * are looked up lazily and cached until Refresh or Dispose drops the cache. The status queries map
 * each document's state to an OperationStatus. The Wait methods poll once a second and refresh
 * before each check, so the states come from fresh lookups.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
	[System.Runtime.InteropServices.ComVisible( true )]
	[System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.None )]
	public class UploadDocumentList : ComInstanceBase, IUploadDocumentList, IRefreshContext, IDisposable
	{
		/// <summary>
		/// A shared instance with no ids, for which GetStatusAll returns OperationComplete because
		/// its loop has nothing to visit.
		/// </summary>
		public static readonly UploadDocumentList Empty = new UploadDocumentList();

		private readonly string[] _ids;
		private readonly IRefreshContext _details;
		private List<IContextDocument> _list;

		private UploadDocumentList()
		{
			_ids = new string[0];
			_details = new IgnoreRefreshContext();
		}

		/// <summary>
		/// Both a refresh context and at least one id are required, otherwise ArgumentException is
		/// thrown.
		/// </summary>
		internal UploadDocumentList( IRefreshContext details, params string[] ids )
		{
			if ( details == null )
				throw new ArgumentException();

			if ( ids == null || ids.Length == 0 )
				throw new ArgumentException();

			_ids = ids;
			_details = details;
		}

		private List<IContextDocument> List
		{
			get
			{
				if ( _list == null )
				{
					_list = new List<IContextDocument>();

					foreach ( var id in _ids )
					{
						DocInfoInfo info = null;

						// A failed lookup is swallowed and leaves info null, so each id still adds
						// one entry and Count can use _ids without building the list.
						try
						{
							info = DocInfoInfo.GetDocumentById( id );
						}
						catch
						{
						}
						_list.Add( new ContextDocument( _details, info ) );
					}
				}
				return _list;
			}
		}

		#region IUploadDocumentList Members

		public int Count
		{
			get { return _ids.Length; }
		}

		public IContextDocument TryGetByOrdinal( int ordinal )
		{
			if ( ordinal < 0 || ordinal >= List.Count )
				return null;

			return List[ ordinal ];
		}

		public void Dispose()
		{
			_list = null;
		}

		#endregion

		#region IRefreshContext Members

		public void Refresh()
		{
			_list = null;
		}

		#endregion

		#region IUploadDocumentList Members

		/// <summary>
		/// DocumentAvailable maps to OperationComplete and PendingResume to InProgress; any other state counts as OperationError.
		/// </summary>
		public OperationStatus GetStatusByOrdinal( int ordinal )
		{
			// An ordinal outside 0 to Count-1 comes back null and so reports NotFound.
			var item = TryGetByOrdinal( ordinal );

			if ( item == null ) // the item no longer exists
				return OperationStatus.NotFound;

			if ( item.DocumentState == DocumentState.DocumentAvailable )
				return OperationStatus.OperationComplete;

			if ( item.DocumentState == DocumentState.PendingResume )
				return OperationStatus.InProgress;

			return OperationStatus.OperationError;
		}

		/// <summary>
		/// Each item overwrites the status, so the last non-available item decides the result; for
		/// example Failed then InProgress yields InProgress.
		/// </summary>
		public OperationStatus GetStatusAll()
		{
			var status = OperationStatus.OperationComplete;

			foreach ( ContextDocument item in List )
			{
				if ( item == null ) // the item no longer exists
				{
					status = OperationStatus.NotFound;
				}
				else if ( item.DocumentState != DocumentState.DocumentAvailable && item.DocumentState != DocumentState.PendingResume )
				{
					status = OperationStatus.OperationError;
				}
				else if ( item.DocumentState == DocumentState.PendingResume )
				{
					status = OperationStatus.InProgress;
				}
			}

			return status;
		}

		public OperationStatus WaitAll( int timeout )
		{
			var status = GetStatusAll();

			// A negative timeout means waiting up to int.MaxValue milliseconds.
			timeout = timeout < 0 ? int.MaxValue : timeout;

			// With a timeout of 2500 the loop sleeps three times, with 2500, 1500 and 500 left,
			// then stops at -500, while a timeout of 0 only checks once. Refreshing before the
			// next check is needed, or the cached list would report the same states again.
			while ( timeout > 0 && status == OperationStatus.InProgress )
			{
				Thread.Sleep( 1000 );
				timeout -= 1000;
				Refresh();
				status = GetStatusAll();
			}

			return status;
		}

		public OperationStatus WaitByOrdinal( int timeout, int ordinal )
		{
			var status = GetStatusByOrdinal( ordinal );

			timeout = timeout < 0 ? int.MaxValue : timeout;

			while ( timeout > 0 && status == OperationStatus.InProgress )
			{
				Thread.Sleep( 1000 );
				timeout -= 1000;
				// Refresh rebuilds the whole list, not just this ordinal, before the single item
				// is checked again.
				Refresh();
				status = GetStatusByOrdinal( ordinal );
			}

			return status;
		}

		#endregion
	}
}
