#region

using System;

#endregion

namespace PelvaVio.Core
{
	/// <summary>
	/// Runs a main handler, optionally wrapping it in service load and unload, and turns any
	/// exception into a fatal log entry and exit code -1.
	/// </summary>
	public class ApplicationExecution
	{
		public enum Options
		{
			None = 0,
			LoadServices = 1,
			UpgradeSettingsAndRestart = 2,
		}

		public delegate int MainHandler( string[] args );

		readonly ServiceLocation _clientType;
		readonly ServiceConfiguration _clientConfig;
		readonly MainHandler _handler;
		readonly bool _loadServices;

		/// <summary>
		/// Constructs a new execution instance
		/// </summary>
		/// <param name="handler">The main entry point method</param>
		/// <param name="clientType">The type of client services to load</param>
		/// <param name="clientConfig">The client configuration</param>
		/// <param name="options">Optional behaviors</param>
		public ApplicationExecution(
			MainHandler handler, ServiceLocation clientType, ServiceConfiguration clientConfig, Options options )
		{
			ParameterChecker.NotNull( handler );

			_handler = handler;
			_clientType = clientType;
			_clientConfig = clientConfig;

			// Only LoadServices and UpgradeSettingsAndRestart set loading; every other value is
			// passed to ParameterChecker.IsEqual against None.
			if ( options == Options.LoadServices || options == Options.UpgradeSettingsAndRestart )
				_loadServices = true;
			else
				ParameterChecker.IsEqual( Options.None, options );
		}

		public int Execute()
		{
			return Execute( new string[] { } );
		}

		public int Execute( string[] args )
		{
			try
			{
				// A thread's name can be set only once, so it is named after the app domain only
				// when it has none yet.
				if ( String.IsNullOrEmpty( System.Threading.Thread.CurrentThread.Name ) )
					System.Threading.Thread.CurrentThread.Name = AppDomain.CurrentDomain.FriendlyName;

				// This check sits inside the try, so null args is logged and returns -1 rather
				// than escaping.
				ParameterChecker.NotNull( args );

				if ( _loadServices )
					Loader.Instance.Load( _clientType, _clientConfig );

				return _handler( args );
			}
			catch ( Exception e )
			{
				Logger.Fatal( e );
				return -1;
			}
			finally
			{
				// Unload runs even when the handler throws, but only when this instance loaded
				// services.
				if ( _loadServices )
					Loader.Instance.Unload();
			}
		}

		static readonly PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
	}
}
