/*
 * Supplies Outlook client imports: each CreateImport call returns a new OutlookClientImport that
 * reads through this importer's CSV connection.
 */
using Google.ProtocolBuffers;
using LumenWorks.Framework.IO.Csv;
using BelnoRen.Proto;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport.OutlookImport
{
    internal class OutlookImporter : CsvImporter
    {
        public OutlookImporter(IClientImporterTypes importType, CsvConnection connection)
            : base(importType, connection)
        {
        }

        public override IClientInfoImporter CreateImport()
        {
            return new OutlookClientImport(this, Connection);
        }
    }
}
