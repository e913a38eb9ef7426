/*
 * Adds a read-only Active flag to the int-keyed name-and-value contract.
 */
namespace PelvaVio.Core
{
    public interface IEnumeratedType : INamedValueMap<int>, INamedValueMap
    {
        bool Active { get; }
    }
}
