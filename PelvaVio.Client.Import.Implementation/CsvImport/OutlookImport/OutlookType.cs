/*
 * Registers the Outlook CSV format as an on-site import type, whose importer is built around the
 * type's shared connection.
 */
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport.OutlookImport
{
    [ClientImportTarget( ServiceLocation.OnSite )]
    public class OutlookType : CsvImportType
    {
        public OutlookType()
            : base( CsvFileType.Outlook )
        {
            // Replaces the base display name, which would otherwise be "CSV Outlook Format".
            DisplayName = "CSV Microsoft Outlook Format";
        }

        public override IClientImporter Create()
        {
            return new OutlookImporter( this, Connection );
        }
    }
}
