namespace PelvaVio.Client.SDK.Dialogs.Serialization
{
    /// <summary>
    /// A store of named string values grouped under paths.
    /// </summary>
    public interface INameValueStore
    {
        /// <summary>
        /// Reads the value <paramref name="name"/> under <paramref name="path"/>; false when there is none.
        /// </summary>
        bool Read(string path, string name, out string value);

        /// <summary>
        /// Writes the value <paramref name="name"/> under <paramref name="path"/>.
        /// </summary>
        void Write(string path, string name, string value);
    }
}
