/*
 * Starts the client executable in the launcher's own base directory, passing the command-line
 * arguments on and returning its exit code.
 */
using System;
using System.IO;

namespace PelvaVio
{
	internal class Launch
	{
		private static int Main( string [] args )
		{
			string asmClientPath;

			// launch the client application located beside the launcher

			asmClientPath = Path.Combine( AppDomain.CurrentDomain.BaseDirectory,
				"PelvaVio.Client.exe" );

			// Runs the client's entry point inside this process's application domain, so its
			// return value becomes this launcher's exit code.
			return AppDomain.CurrentDomain.ExecuteAssembly( asmClientPath,
				AppDomain.CurrentDomain.Evidence,
				args );
		}
	}
}
