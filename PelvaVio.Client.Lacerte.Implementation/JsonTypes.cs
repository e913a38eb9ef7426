/*
 * Describes the JSON importer option to the client adapter and builds the importers for it. Create
 * passes this instance into each JsonImporter, whose Types property hands it back.
 */
using PelvaVio.Shared.Lib.ClientAdapter;

namespace PelvaVio.Client.Lacerte.Implementation
{
    [ClientImportTarget(ServiceLocation.Prod)] 
    class JsonTypes: IClientImporterTypes
    {
        #region IClientImporterTypes Members

        /// <summary>
        /// Reports active no matter what hasValidTarget is.
        /// </summary>
        public bool IsActive(bool hasValidTarget)
        {
            return true;
        }

        public string Domain
        {
            get { return "accounting.belnoren.com"; }
        }

        public string Classification
        {
            get { return "Any"; }
        }

        public IClientImporter Create(AdapterConnectionString connection)
        {
            return new JsonImporter(this, connection);
        }

        public string DisplayName
        {
            get { return "Json"; }
        }

        public string Name
        {
            get { return "json"; }
        }

        public string QualifierDisplayName
        {
            get { return string.Empty; }
        }

        public string[] Qualifiers
        {
            // Returns a new empty array on each call, which matches the empty
            // QualifierDisplayName.
            get { return new string[0]; }
        }

        /// <summary>
        /// True because JsonImporter needs a file path in the connection and throws when it has
        /// none.
        /// </summary>
        public bool PromptForFile
        {
            get { return true; }
        }

        public bool PromptForYear
        {
            get { return false; }
        }

        public bool SupportsFilePickup
        {
            get { return false; }
        }

        #endregion

    }
}
