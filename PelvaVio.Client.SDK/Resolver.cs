/*
 * Finds the folder registered for the BelnoRenClient COM class. When that folder differs from the
 * application's base folder, missing assemblies are loaded from there. The static constructor
 * fixes BasePath once, and GetResolverPath only returns it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Win32;

namespace PelvaVio.Client.SDK
{
	static class Resolver
	{
		private static readonly string BasePath;

		/// <summary>
		/// Gets the resolver path.
		/// </summary>
		public static string GetResolverPath()
		{
			return BasePath;
		}

		static Resolver()
		{
			string registeredBasePath = ComRegisteredPath(new Guid(BelnoRenClient.CLSID));

			// Both paths are made full, stripped of trailing slashes and compared
			// case-insensitively, so C:\App\ and c:\app match and no hook is installed.
			if (!StringComparer.OrdinalIgnoreCase.Equals(Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/', '\\'), Path.GetFullPath(registeredBasePath).TrimEnd('/', '\\')))
			{
				BasePath = registeredBasePath;
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolve);
			}
			else
				BasePath = AppDomain.CurrentDomain.BaseDirectory;
		}

		private static string ComRegisteredPath(Guid clsid)
		{
			string assemblyLocation = null;

			try
			{
				string regPath = String.Format(@"CLSID\{0}\InprocServer32", clsid.ToString("B"));

				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(regPath))
				{
					if (key != null)
					{
						assemblyLocation = key.GetValue("CodeBase", null) as string;
					}
				}
			}
			catch
			{
				assemblyLocation = null;
			}

			// A missing key, a missing value or a registry error falls back to this assembly's own
			// location.
			if (assemblyLocation == null)
				assemblyLocation = typeof(PelvaVioDomain).Assembly.CodeBase;

			return Path.GetDirectoryName(new Uri(assemblyLocation, UriKind.Absolute).LocalPath);
		}

		private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
		{
			AssemblyName assemblyName = new AssemblyName(args.Name);

			foreach (string extension in new string[] { ".dll", ".exe" })
			{
				foreach (string file in Directory.GetFiles(BasePath, assemblyName.Name + extension))
				{
					try
					{
						return Assembly.LoadFile(file);
					}
					catch
					{
						continue;
					}
				}
			}

			Debug.Print("Assembly resolver could not load \"{0}\"", args.Name);

			return null;
		}
	}
}
