/*
 * Supplies EFileCabinet client imports: each CreateImport call returns a new
 * EFileCabinetClientImport that reads through this importer's CSV connection.
 */
using Google.ProtocolBuffers;
using LumenWorks.Framework.IO.Csv;
using BelnoRen.Proto;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport.EFileCabinetImport
{
    internal class EFileCabinetImporter : CsvImporter
    {
        public EFileCabinetImporter(IClientImporterTypes importType, CsvConnection connection)
            : base(importType, connection)
        {
        }

        public override IClientInfoImporter CreateImport()
        {
            return new EFileCabinetClientImport(this, Connection);
        }
    }
}
