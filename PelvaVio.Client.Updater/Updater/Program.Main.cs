using System;
using PelvaVio.Client.Updater.References;

namespace PelvaVio.Client.Updater
{
	static partial class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			// "update" and "restore" run from a copy in a temp folder that holds only the updater and
			// what it needs to start: the other assemblies are loaded from the base folder the command
			// names, from bytes, so the update can replace that folder's files.
			using (new Resolver(args.Length > 1 ? args[1].Replace("\"", "") : null))
				Run(args);
		}
	}
}
