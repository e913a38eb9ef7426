/*
 * Stands in for the real toolbar until it can be loaded. It keeps the color and gradient values
 * and records each change as a delegate that Configure later runs against the real toolbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Interop.PelvaVio.Client.SDK;

using PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK
{
	internal class StartupToolbar : ICustomToolbar
	{
		/// <summary>
		/// By default the gradient is on and both colors are transparent. A default is not replayed
		/// onto the real toolbar unless its property is set.
		/// </summary>
		bool _backgroundGradient = true;

		int _backgroundColor = Color.Transparent.ToArgb();
		int _backgroundGradientColor = Color.Transparent.ToArgb();

		Action<ICustomToolbar> _config;
		/// <summary>
		/// Each setter adds a handler that reads the property at replay time, so setting
		/// BackgroundColor twice replays the last value twice.
		/// </summary>
		event Action<ICustomToolbar> OnConfigure
		{
			add { lock (this) _config = (Action<ICustomToolbar>)Delegate.Combine(_config, value); }
			remove { lock (this) _config = (Action<ICustomToolbar>)Delegate.Remove(_config, value); }
		}

		internal void Configure(ICustomToolbar toolbar)
		{
			if (_config != null)
				_config(toolbar);
		}

		#region ICustomToolbar Members

		public bool BackgroundGradient
		{
			get { return _backgroundGradient; }
			set
			{
				_backgroundGradient = value;
				OnConfigure += delegate(ICustomToolbar tb) { tb.BackgroundGradient = BackgroundGradient; };
			}
		}

		public int BackgroundColor
		{
			get { return _backgroundColor; }
			set
			{
				_backgroundColor = value;
				OnConfigure += delegate(ICustomToolbar tb) { tb.BackgroundColor = BackgroundColor; };
			}
		}

		public int BackgroundGradientColor
		{
			get { return _backgroundGradientColor; }
			set
			{
				_backgroundGradientColor = value;
				OnConfigure += delegate(ICustomToolbar tb) { tb.BackgroundGradientColor = BackgroundGradientColor; };
			}
		}

		/// <summary>
		/// Does nothing here, because ConnectToolbar loads the real toolbar before Unlock reaches
		/// it.
		/// </summary>
		public void Unlock(string clientId)
		{
		}

		public IApplicationContext OpenToolbar(string applicationType, string applicationId, string suggestedTitle)
		{
			//if we are here it means that the dll failed to load, that's the only reason why this function would be called
			throw new BelnoRen.SdkInitializationFailedException();
		}

		#endregion
	}
}
