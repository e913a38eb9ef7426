/*
 * Wraps a Factory created through the current AppDomain and hands out typed implementations from
 * it. Create and Unload use the factory only until Dispose clears it. After that, Create throws
 * ObjectDisposedException and Unload does nothing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using PelvaVio.Client.SDK.UI;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Client.SDK.UI.Panels;
using PelvaVio.Core.Configuration;

namespace PelvaVio.Client.SDK
{
	interface ISDKFactory : IDisposable
	{
		object Make(Type t);
		void Unload();
	}

	class PelvaVioDomain : IDisposable
	{
		ISDKFactory _factory;

		public PelvaVioDomain()
		{
			// Reading the path runs Resolver's static constructor, which may hook assembly
			// resolution before Factory is loaded.
			string basePath = Resolver.GetResolverPath();

			Trace.WriteLine(basePath, "PelvaVioDomain.BasePath");

			_factory = AppDomain.CurrentDomain.
				CreateInstanceAndUnwrap(typeof(Factory).Assembly.FullName, typeof(Factory).FullName) as ISDKFactory;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_factory != null) _factory.Dispose();
				_factory = null;
			}
		}

		#endregion


		public T Create<T>() where T : class
		{
			if (_factory == null)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}
			// Make throws ArgumentException for an interface it does not map.
			T value = (T)_factory.Make(typeof(T));
			if (value == null)
			{
				throw new ArgumentException();
			}
			return value;
		}

		public void Unload()
		{
			if (_factory != null)
				_factory.Unload();
		}
	}
}
