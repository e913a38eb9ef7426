namespace PelvaVio.Core.Services
{
	/// <summary>
	/// A scratch folder that is deleted when disposed.
	/// </summary>
	public interface IManagedTempDirectory : IManagedTempItem
	{
		string Directory { get; }

        IManagedTempFile CreateFileByName(string name);

        /// <summary>
        /// Compress a directory to a zip file
        /// </summary>
        void CompressTo(string name);

        /// <summary>
        /// Returns a temp file from this directory
        /// </summary>
        IManagedTempFile GetFileByName(string nameOrRelPath);

        /// <summary>
        /// Returns a temp file from this directory, this file does not self-destruct if dispose is called
        /// </summary>
        IManagedTempFile GetUnmanagedFileByName(string nameOrRelPath);
	}
}
