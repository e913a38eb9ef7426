using Google.ProtocolBuffers;
using LumenWorks.Framework.IO.Csv;
using BelnoRen.Proto;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport.BelnoRenImport
{
    internal class BelnoRenImporter : CsvImporter
    {
        public BelnoRenImporter(IClientImporterTypes importType, CsvConnection connection)
            : base(importType, connection)
        {
        }

        /// <summary>
        /// Each call returns a new BelnoRen client import that reads through this importer's CSV
        /// connection.
        /// </summary>
        public override IClientInfoImporter CreateImport()
        {
            return new BelnoRenClientImport(this, Connection);
        }
    }
}
