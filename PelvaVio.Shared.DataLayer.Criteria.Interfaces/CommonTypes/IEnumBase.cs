/*
 * Lets enum-like types expose their underlying integer through Value.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public interface IEnumBase
    {
        int Value { get; }
    }
}
