/*
 * Base for CSV importers. It builds a FirmInfo from the import type's Domain and DisplayName and
 * keeps the connection that subclasses pass on to the IClientInfoImporter they create. File pickup
 * is never offered.
 */
using System;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.Import.Implementation.CsvImport
{
    internal abstract class CsvImporter : IClientImporter
    {
        private readonly IClientImporterTypes _importType;
        protected readonly CsvConnection Connection;

        protected CsvImporter( IClientImporterTypes importType, CsvConnection connection )
        {
            _importType = importType;
            // For domain "outlookcsv.com" the key is "outlookcsv.comGuid", and the value is the
            // all-zero Guid string for every firm of this type.
            Firm = new FirmInfo( new NamedValue 
            { 
                Domain = _importType.Domain,
                Key = string.Format( "{0}Guid", _importType.Domain ),
                Value = Guid.Empty.ToString()
            }, string.Format( "{0}", _importType.DisplayName ) );
            Connection = connection;
        }

        public string Domain
        {
            get { return _importType.Domain; }
        }

        public FirmInfo Firm { get; private set; }

        public IFilePickup CreateFilePickup()
        {
            return NullFilePickup.Instance;
        }

        public abstract IClientInfoImporter CreateImport();
    }
}
