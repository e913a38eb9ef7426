using System;

namespace PelvaVio.Core.Version
{
	/// <summary>
	/// Provides version information for the current SVR but ignores build and private.
	/// This is useful when comparing columns added between releaases when there is no way to
	/// control adding new build and private columns as they happen.
	/// </summary>
	public class CurrentMajorMinorVersion: CurrentVersion
	{
		#region Constructors.

		/// <summary>
		/// Reads the same library file as the base; only the reported build, private and text parts
		/// differ.
		/// </summary>
		public CurrentMajorMinorVersion():base() 
		{}

		#endregion

		#region Properties

		/// <summary>
		/// Represents the current build version number.  This will always return 0.
		/// </summary>
		public override int BuildNumber
		{
			// Fixed at zero so that builds within one release report the same value.
			get { return 0; }
		}

		/// <summary>
		/// Represents the current private build version number.  This will always return 0.
		/// </summary>
		public override int PrivateNumber
		{
			get { return 0; }
		}

		public override string Version 
		{ 
			get { return MajorVersion.ToString() + "." + MinorVersion.ToString(); }
		}

		#endregion
	}
}
