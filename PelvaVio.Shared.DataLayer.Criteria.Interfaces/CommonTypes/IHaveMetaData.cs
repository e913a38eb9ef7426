/*
 * Exposes a record's id, its type and which auto-naming flags it uses.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public interface IHaveMetaData
    {
        string RecordId { get; }

        string RecordType { get; }

        AutoNamingStyle UsesAutoName { get; }
    }
}
