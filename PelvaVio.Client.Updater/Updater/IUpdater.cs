namespace PelvaVio.Client.Updater
{
    /// <summary>
    /// The update the Status form reports on: the version it brings, its explanation (release notes
    /// text), and Clear, called when the form closes, which removes what the update left behind.
    /// </summary>
    public interface IUpdater
    {
        string Version { get; }

        string Explanation { get; }

        void Clear();
    }
}
