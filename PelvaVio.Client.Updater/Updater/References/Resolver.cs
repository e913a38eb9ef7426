/*
 * Loads missing assemblies from one directory. While a Resolver is alive it answers AppDomain
 * assembly-resolve requests by reading <name>.dll, or else <name>.exe, from that directory.
 * Results are cached in a static dictionary shared by every instance, and Dispose unhooks the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace PelvaVio.Client.Updater.References
{
	internal class Resolver : IDisposable
	{
		private static readonly Dictionary<string, Assembly> _loaded = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);

		private readonly string _path;

		public Resolver(string path)
		{
			_path = path;
			// The handler is hooked only when the directory exists; removing it in Dispose does
			// nothing if it was never added.
			if (Directory.Exists(_path))
				AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
		}

		public void Dispose()
		{
			AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
		}

		private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			try
			{
				AssemblyName name = new AssemblyName(args.Name);

				Assembly asm;
				if (_loaded.TryGetValue(name.Name, out asm))
					return asm;

				string filename = string.Format("{0}.dll", name.Name);

				string path = Path.Combine(_path, filename);

				if (!File.Exists(path))
					path = Path.ChangeExtension(path, ".exe");

				if (File.Exists(path))
				{
					// Loading from a byte array leaves the file on disk unlocked.
					byte[] buff = File.ReadAllBytes(path);
					asm = Assembly.Load(buff);
				}

				// A miss is stored as null too, so a later request for the same name returns null
				// without touching the disk.
				_loaded[name.Name] = asm;

				return asm;
			}
			catch (Exception e)
			{
				Trace.TraceError("{0}", e);
				return null;
			}
		}
	}
}
