using System;
using System.Diagnostics;
using System.IO;

namespace PelvaVio.Core.Version
{
	/// <summary>
	/// Provides version information for the current SVR.
	/// </summary>
	public class CurrentVersion : IVersion, IComparable<IVersion>
	{
		#region Fields.

		private FileVersionInfo _info;

		#endregion

		#region Constructors.

		public CurrentVersion()
		{
			// Looks for the core library next to the running code first; an installed application
			// finds its version here.
			string fileName = Path.Combine(Runtime.BaseDirectory, "PelvaVio.Core.dll");

			//do an extra check here in case we are in the designer and the base directory is not working right.
			if (!File.Exists(fileName))
			{
				// Fallback for design time: looks in the "bin" folder under the application
				// domain's base directory. If this file is also absent, GetVersionInfo throws
				// FileNotFoundException.
				fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin");
				fileName = Path.Combine(fileName, "PelvaVio.Core.dll");
			}

			// The version is read once at construction, so a library replaced later is not seen by
			// this instance.
			_info = FileVersionInfo.GetVersionInfo(fileName);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Compares this and rhs instances and returns true if MajorVersion and MinorVersion are the same values.
		/// </summary>
		/// <param name="rhs">Right Hand Object</param>
		/// <returns>boolean</returns>
		public bool MajorMinorMatch(IVersion rhs)
		{
			// Build and private parts are ignored here; a null rhs throws NullReferenceException.
			return (MajorVersion == rhs.MajorVersion) && (MinorVersion == rhs.MinorVersion);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the Server's major version number.
		/// </summary>
		public int MajorVersion
		{
			get { return _info.FileMajorPart; }
		}

		/// <summary>
		/// Gets the Server's minor version number.
		/// </summary>
		public int MinorVersion
		{
			get { return _info.FileMinorPart; }
		}

		/// <summary>
		/// Represents the current build version number.
		/// </summary>
		public virtual int BuildNumber
		{
			get { return _info.FileBuildPart; }
		}

		/// <summary>
		/// Represents the current private build version number.
		/// </summary>
		public virtual int PrivateNumber
		{
			get { return _info.FilePrivatePart; }
		}

		/// <summary>
		/// Overrides ToString().
		/// </summary>
		/// <returns>Returns a string that represents a fully qualified version of a server.</returns>
		public override string ToString()
		{
			return this.Version;
		}

		/// <summary>
		/// Overrides the Equals method
		/// </summary>
		/// <param name="obj">Object to Compare</param>
		/// <returns>True if Equal.</returns>
		public override bool Equals(object obj)
		{
			return (this.CompareTo(obj as IVersion) == 0);
		}

		/// <summary>
		/// Overrides the GetHash method
		/// </summary>
		/// <returns>Hashcode of ToString()</returns>
		public override int GetHashCode() 
		{
			// The hash follows the Version text, so a subclass that overrides Version also changes
			// the hash.
			return ToString().GetHashCode();
		}

		public virtual string Version 
		{ 
			// FileVersion is the stamped version text, and is null when the file carries no
			// version resource.
			get { return _info.FileVersion; }
		}

		#endregion

		#region IComparable Implements

		public int CompareTo(IVersion other)
		{
			return VersionCompare.Compare( this, other );
		}

		#endregion
	}
}
