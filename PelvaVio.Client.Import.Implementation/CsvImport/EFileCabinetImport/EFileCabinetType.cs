/*
 * Registers the eFileCabinet CSV format as an on-site import type. Create passes this type and its
 * shared connection to EFileCabinetImporter.
 */
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport.EFileCabinetImport
{
    [ClientImportTarget( ServiceLocation.OnSite )]    
    public class EFileCabinetType : CsvImportType
    {
        public EFileCabinetType()
            : base( CsvFileType.eFileCabinet )
        {
        }

        public override IClientImporter Create()
        {
            return new EFileCabinetImporter( this, Connection );
        }
    }
}
