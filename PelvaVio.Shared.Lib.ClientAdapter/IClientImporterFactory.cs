/*
 * Builds an importer from a connection string and lists the importer types it knows.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
    public interface IClientImporterFactory
    {
        IClientImporter Create(AdapterConnectionString connection);
        IEnumerable<IClientImporterTypes> Enumerate { get; }
    }
}
