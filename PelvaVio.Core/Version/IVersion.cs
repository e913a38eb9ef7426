namespace PelvaVio.Core.Version
{
	/// <summary>
	/// A four-part version (major.minor.build.private) and its text form.
	/// </summary>
	public interface IVersion
	{
		int MajorVersion { get; }

		int MinorVersion { get; }

		int BuildNumber { get; }

		int PrivateNumber { get; }

		string Version { get; }

		bool MajorMinorMatch( IVersion rhs );

		int CompareTo( IVersion other );
	}
}
