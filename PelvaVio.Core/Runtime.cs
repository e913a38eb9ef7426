#region

using System;
using System.Configuration;

#endregion

namespace PelvaVio.Core
{
	/// <summary>
	/// Facts about the process the code runs in.
	/// </summary>
	public static class Runtime
	{
		/// <summary>
		/// The environment named by the "Environment" app setting (any case); Production when the
		/// setting is missing or names no environment.
		/// </summary>
		public static EnvironmentType Environment
		{
			get
			{
				EnvironmentType environment;
				if ( Enum.TryParse( ConfigurationManager.AppSettings[ "Environment" ], true, out environment )
					&& Enum.IsDefined( typeof( EnvironmentType ), environment ) )
					return environment;
				return EnvironmentType.Production;
			}
		}

		/// <summary>
		/// The folder the application was started from (the application domain's base folder,
		/// with its trailing separator).
		/// </summary>
		public static string BaseDirectory
		{
			get
			{
				return AppDomain.CurrentDomain.BaseDirectory;
			}
		}
	}
}
