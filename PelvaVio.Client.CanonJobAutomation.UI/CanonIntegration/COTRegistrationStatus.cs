/*
 * Bundles a scanner name, a status message and a success flag into one result object filled by the
 * constructor.
 */
namespace PelvaVio.Client.CanonJobAutomation.UI.CanonIntegration
{
    public class COTRegistrationStatus
    {
        public string ScannerName { get; set; }
        public  string Status { get; set; }
        public bool Success { get; set; }

        /// <summary>
        /// Stores each argument as given, null included, and the setters stay public afterwards.
        /// </summary>
        public COTRegistrationStatus(string scannerName, string statusMessage, bool success)
        {
            ScannerName = scannerName;
            Status = statusMessage;
            Success = success;
        }

    }
}
