// Stand-in for the Trackerbird usage-analytics SDK, written for this project.
namespace Trackerbird.Tracker
{
    /// <summary>
    /// The settings a tracking session starts with.
    /// </summary>
    public class TBConfig
    {
        public TBConfig(string callHomeUrl, string productId, string productVersion, string productBuildNumber, bool multiSessionEnabled)
        {
            CallHomeUrl = callHomeUrl;
            ProductId = productId;
            ProductVersion = productVersion;
            ProductBuildNumber = productBuildNumber;
            MultiSessionEnabled = multiSessionEnabled;
        }

        readonly string CallHomeUrl;
        readonly string ProductId;
        readonly string ProductVersion;
        readonly string ProductBuildNumber;
        readonly bool MultiSessionEnabled;
        string ProductEdition;
        string FilePath;

        public void SetProductEdition(string edition)
        {
            ProductEdition = edition;
        }

        /// <summary>
        /// The folder where the tracker keeps its data.
        /// </summary>
        public void SetFilePath(string path)
        {
            FilePath = path;
        }
    }
}
