/*
 * Contract for reading one source's practice data: the firm, its clients, a client's engagements
 * found by identity, and the importer type descriptor it exposes.
 */
using System.Collections.Generic;
using BelnoRen.Proto;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
    public interface IClientImporter
    {
        Firm Firm { get; }
        IEnumerable<BelnoRen.Proto.Client> Clients { get; }
        IEnumerable<Engagement> GetEngagements(Identity clientId);
        Engagement GetEngagement(Identity clientId, Identity engagementId);
        IClientImporterTypes Types { get; }
    }
}
