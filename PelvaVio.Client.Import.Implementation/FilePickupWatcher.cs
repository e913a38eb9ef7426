/*
 * A background STA thread waits until the client is signed in. It then repeatedly waits on each
 * import type's wake handle, a named "show import dialog" event, a named options-changed event and
 * the stop event. When a source's handle fires, or a 60-second timeout finds pending files, it
 * imports from that source, asking subscribers to bind an account if the importer cannot pick one.
 * ConnectionChanged passes sign-in state to the thread through _mreConnected, and Dispose sets
 * _mreStop and waits up to five seconds for the thread. File sources are built once, on the first
 * pass, and _sourceValidEvt tells other processes whether any source is active.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using BelnoRen.Proto;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Import.Implementation
{
	[Singleton( ServiceLocation.All, ServiceConfiguration.EventWatcher, Priority = ServiceLoadPriority.Normal )]
	public sealed class FilePickupWatcher : IDisposable
	{
		static readonly ILog Logger = LogManager.GetLogger();

		/// <summary>
		/// Set only by Dispose; every wait in the worker includes it so the thread can end.
		/// </summary>
		private readonly ManualResetEvent _mreStop = new ManualResetEvent( false );
		/// <summary>
		/// Follows sign-in status: set on a successful sign-in and reset otherwise. The work loop
		/// leaves ContinueWork as soon as it is reset.
		/// </summary>
		private readonly ManualResetEvent _mreConnected = new ManualResetEvent( false );
		private readonly Thread _worker;

		private readonly EventWaitHandle _sourceValidEvt;
		private readonly EventWaitHandle _showImportDlg;
		private readonly EventWaitHandle _importOptionsChanged;

		/// <summary>
		/// Null until the first ContinueWork pass. Each FileSource's Ix equals its position in this
		/// array, which ContinueWork relies on when it fills the wait array.
		/// </summary>
		private FileSource[] _filesources;

		public FilePickupWatcher()
		{
			_worker = new Thread( ThreadProc ) { Name = "FilePickupWatcher", IsBackground = true };
			_worker.SetApartmentState( ApartmentState.STA );

			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber( this );
			// Reads the current connection once, so the worker is not left waiting when sign-in
			// already happened. Any failure is ignored, and the event subscription or the
			// 30-second poll catches up later.
			try
			{
				ConnectionChanged( this, new ConnectionChangedEventArgs( ServiceManager.Instance.Get<IConnectionManager>().ConnectionDetails ) );
			}
			catch {}

			// Named system-wide events, so another process can ask for the import dialog or signal
			// changed options. They are created before the worker starts, so ContinueWork always
			// sees them assigned.
			_showImportDlg = new EventWaitHandle( false, EventResetMode.AutoReset, "PelvaVio.Client.Importer.ImportDlg" );
			_sourceValidEvt = new EventWaitHandle( false, EventResetMode.ManualReset, "PelvaVio.Client.Importer.ImportDlg.Valid" );
			_importOptionsChanged = new EventWaitHandle( false, EventResetMode.AutoReset, "PelvaVio.Client.Importer.OptionsChanged");
			_worker.Start();
		}

		[EventSubscription( "event://PelvaVio/ConnectionChanged" )]
		public void ConnectionChanged( object sender, ConnectionChangedEventArgs args )
		{
			if( args.Data.SignInStatus == SignInStatus.Success )
			{
				_mreConnected.Set();
			}
			else
			{
				_mreConnected.Reset();
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber( this );

			_mreStop.Set();
			_worker.Join( 5000 );
		}

		#endregion

		private void ThreadProc()
		{
			try
			{
				// Index 1 is _mreConnected, so WaitAny returning 1 means the client is connected.
				var waits = new WaitHandle[] { _mreStop, _mreConnected};

				while( true )
				{
					// First phase: on a 30-second timeout it polls sign-in status directly and
					// sets _mreConnected itself when signed in. Otherwise it keeps waiting. A
					// signalled stop or connect breaks out.
					switch( WaitHandle.WaitAny( waits, 30*1000 ) )
					{
						case WaitHandle.WaitTimeout:
							if( ServiceManager.Get<IConnectionManager>().ConnectionDetails.SignInStatus != SignInStatus.Success )
							{
								continue;
							}
							_mreConnected.Set();
							break;
					}
					break;
				}
				// WaitAny reports the lowest signalled index, so a set stop (index 0) ends the
				// loop even while connected. While the client is disconnected, the thread blocks
				// here.
				while( WaitHandle.WaitAny( waits ) == 1 )
				{
					try
					{
						ContinueWork();

					}
					catch( Exception exc )
					{
						Logger.Error( exc );
						// The short pause keeps a pass that fails repeatedly from spinning.
						Thread.Sleep( 100 );
					}
				}
			}
			catch( Exception exc )
			{
				Logger.Error( exc );
			}
		}

		private void ContinueWork()
		{
			// If reading AccountList fails, it counts as zero accounts. IsActive receives only
			// whether any account exists.
			int accountCount = 0;
			try
			{
				accountCount = new AccountList().Count;
			}
			catch{}

			if( _filesources == null )
			{
				InitializeSources( accountCount > 0 );
			}
			else
			{
				bool valid = false;
				foreach(var fs in _filesources)
				{
					try
					{
						var active = fs.Type.IsActive( accountCount > 0 );
						valid |= active;
					}
					catch {}
				}

				if( valid )
				{
					_sourceValidEvt.Set();
				}
				else
				{
					_sourceValidEvt.Reset();
				}
			}

			var waits = new WaitHandle[_filesources.Length + 3];
			int clientIx = _filesources.Length;
			int stopIx = clientIx + 1;
			int settingsIx = stopIx + 1;
			foreach( var fs in _filesources )
			{
				// An inactive source gets a fresh unsignalled event, so its slot never fires. Wait
				// array layout: e.g. with 3 sources, the sources fill 0–2, clientIx is 3, stopIx 4
				// and settingsIx 5.
				waits[fs.Ix] = fs.Type.IsActive( accountCount > 0 ) ? fs.WaitHandle : new ManualResetEvent( false );
			}
			waits[clientIx] = _showImportDlg;
			waits[stopIx] = _mreStop;
			waits[settingsIx] = _importOptionsChanged;

			int ix;
			// The loop ends when stop fires or sign-in is lost. Control then returns to
			// ThreadProc, which waits for a connection again.
			while( (ix = WaitHandle.WaitAny( waits, 60*1000, false )) != stopIx 
				&& _mreConnected.WaitOne( 0, false ))
			{
				// Did the dialog or settings change, show the dialog if it's waiting
				if( ix == settingsIx )
				{
					OptionsChangedEventArgs.Publish( null );
					// Returning makes the next pass rebuild the wait array with fresh activity
					// states.
					return;
				}
				if( ix == clientIx )
				{
					try
					{
						try
						{
							ClientImportEventArgs.Publish( null, new ClientImportEventArgs() );
						}
						catch( Exception exc )
						{
							Logger.Error(exc);
							ExceptionHandling.Instance.OnError( exc );
						}
					}
					finally
					{
						// Clears a dialog request that arrived while publishing, even when
						// publishing failed.
						_showImportDlg.Reset();
					}
				}
				else
				{
					// On timeout it takes the first active pickup source that has files, so at
					// most one source imports per timeout.
					if( ix == WaitHandle.WaitTimeout )
					{
						// Check the watch folders to see if there are pending import files
						foreach( var fs in _filesources )
						{
							try
							{
								if( fs.Type.IsActive( accountCount > 0 ) && fs.Type.SupportsFilePickup && fs.Files.HasFiles )
								{
									ix = fs.Ix;
									break;
								}
							}
							catch {}
						}
					}

					// The range check skips the dialog and settings indices, and a timeout that
					// found no files.
					if( ix >= 0 && ix < _filesources.Length )
					{
						try
						{
							// Activity and pending files are checked again, since a wake signal
							// alone does not mean files are present.
							if( _filesources[ix].Type.IsActive( accountCount > 0 ) && _filesources[ix].Files.HasFiles )
							{
								PerformImportFor( _filesources[ix] );
							}
						}
						catch( Exception exc )
						{
							Logger.Error( exc );
						}
					}
				}
			}
		}

		/// <summary>
		/// Each import gets a new ImportContext and PerformImport. If SelectAccount fails and no
		/// BindAccountEventArgs subscriber supplies an account, nothing is picked up.
		/// </summary>
		private void PerformImportFor( FileSource source )
		{
			using( var lContext = Logger.Start( "Importing from {0}", source.Type.Name ) )
			{
				var context = new ImportContext( source.Type );
				var import = new PerformImport( context );

				var selectAccount = import.SelectAccount(context, source.Importer, source.Files );
				if( !selectAccount )
				{
					// Need to bind the import to an account...
					var e =
						BindAccountEventArgs.Publish( null, new BindAccountEventArgs() );
					if( e.Success )
					{
						context.Account = e.Account;
						selectAccount = true;
					}
				}
				if( selectAccount )
				{
					var status = new StatusComplete();
					// A missing Error is replaced by an ApplicationException that carries the
					// message.
					status.OnError += ( o, e ) => ExceptionHandling.Instance.OnError( e.Data.Message, e.Data.Error ?? new ApplicationException( e.Data.Message ) );
					status.OnComplete += ( o,e) => Logger.InfoFormat( "Completed import from {0}", source.Type.Name );

					import.PickupFiles( status );
				}
			}
		}

		/// <summary>
		/// Ix is list.Count at the time of adding, so indices stay dense when a type is skipped.
		/// _sourceValidEvt is set only when a source exists and one is active, and it is never
		/// reset here.
		/// </summary>
		private void InitializeSources( bool hasValidTargets )
		{
			if( _filesources == null )
			{
				_filesources = new FileSource[0];
				var list = new List<FileSource>();

				bool valid = false;
				var typesRegistry = ServiceManager.Instance.Get<IClientImporterFactory>();
				foreach(var item in typesRegistry.Enumerate)
				{
					// A type whose activity check throws is logged and skipped, so the other
					// types still initialize.
					bool active;
					try
					{
						active = item.IsActive( hasValidTargets );
					}
					catch( Exception ex )
					{
						Logger.Error( ex );
						continue;
					}
					valid |= active;

					try
					{
						list.Add( new FileSource( list.Count,item ) );
					}
					catch( Exception ex )
					{
						Logger.Error( ex );
					}
				}

				_filesources = list.ToArray();
				if( _filesources.Length > 0 )
				{
					if( valid )
					{
						_sourceValidEvt.Set();
					}
				}
			}
        }

		/// <summary>
		/// Caches the importer, its file pickup and the pickup's wake handle, each created on first
		/// access from the one before.
		/// </summary>
		private class FileSource
		{
			readonly int _ix;
			readonly IClientImporterTypes _type;
			IClientImporter _importer;
			IFilePickup _fileImporter;
			WaitHandle _handle;

			public FileSource( int index, IClientImporterTypes type )
			{
				_ix = index;
				_type = type;
			}

			public int Ix
			{
				get
				{
					return _ix;
				}
			}

			public IClientImporterTypes Type
			{
				get
				{
					return _type;
				}
			}

			public IClientImporter Importer
			{
				get
				{
					return _importer ?? (_importer = Type.Create());
				}
			}

			public IFilePickup Files
			{
				get
				{
					return _fileImporter ?? (_fileImporter = Importer.CreateFilePickup());
				}
			}

			public WaitHandle WaitHandle
			{
				get
				{
					// Reading this forces Importer and Files to be created as well.
					return _handle ?? ( _handle = Files.WakeHandle );
				}
			}
		}
	}
}
