/*
 * Creates the SDK's implementation objects and keeps a process-wide usage count. The count loads
 * the client profile when the first factory is made and unloads it when the last one is disposed.
 * An explicit Unload resets the count and advances a generation number, so factories created
 * before it no longer decrement the count when disposed. All counter changes happen under a lock
 * on the Factory type.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Configuration;

using PelvaVio.Core;
using PelvaVio.Client.SDK.UI.Panels;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Client.SDK.QuickBooks;

namespace PelvaVio.Client.SDK
{
	class Factory : MarshalByRefObject, ISDKFactory
	{
		private static int _usageCounter;
		private bool _doDispose;
		private static int _generation;
		private int _myGeneration;

		/// <summary>
		/// Runs once per AppDomain. It maps the assembly's own .config file when one exists and
		/// shows errors reported through ExceptionHandling in a message box.
		/// </summary>
		static Factory()
		{
			Application.EnableVisualStyles();
			System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(Factory).Assembly.Location);

			if (config.HasFile)
				PelvaVio.Core.Configuration.ConfigManager.Instance.SetMappedConfigurationFile(config.FilePath);

			ExceptionHandling.Instance.OnErrors += new ErrorHandler(Instance_OnErrors);
		}

		static void Instance_OnErrors(object sender, ExceptionEventArgs args)
		{
			string message = args.Message ?? (args.Exception != null ? args.Exception.Message : String.Empty);
			string title = args.Exception != null ? args.Exception.Source : "Error";

			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public Factory()
		{
			lock (typeof(Factory))
			{
				_doDispose = true;
				_myGeneration = _generation;

				if (1 == Interlocked.Increment(ref _usageCounter))
				{
					if (!Loader.Instance.IsLoaded)
						Loader.Instance.LoadProfile(ServiceLocation.Client, ServiceConfiguration.Production);
				}
			}
		}

		private void Dispose(bool bDispose)
		{
			lock (typeof(Factory))
			{
				if (_doDispose)
				{
					_doDispose = false;

					// Example: two factories are made in generation 0, then Unload sets the count
					// to 0 and the generation to 1. Disposing either factory compares 0 with 1 and
					// skips the decrement, so the count stays 0.
					if (_myGeneration == _generation && Interlocked.Decrement(ref _usageCounter) == 0)
						if (bDispose)
							Loader.Instance.Unload();
				}
			}
		}

		#region ISDKFactory Implementation

		public void Unload()
		{
			lock (typeof(Factory))
			{
				if (_usageCounter > 0)
				{
					try
					{
						Loader.Instance.Unload();
					}
					catch (Exception e)
					{
						System.Diagnostics.Trace.TraceError(e.ToString());
					}
					finally
					{
						_usageCounter = 0;
						_generation++;
					}
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public object Make(Type t)
		{
			if (t == typeof(Interop.PelvaVio.Client.SDK.ICustomToolbar))
				return new ToolbarPanel();
			else if (t == typeof(Interop.PelvaVio.Client.SDK.IBelnoRenClientSDK))
				return new BelnoRenClientSDK();
			else if (t == typeof(Interop.PelvaVio.Client.SDK.Utils.IBelnoRenClientUtils))
				return new BelnoRenClientSDKUtils();
			else
				throw new ArgumentException();
		}

		#endregion
	}
}
