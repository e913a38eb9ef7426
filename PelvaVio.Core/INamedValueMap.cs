/*
 * Untyped contract exposing a name together with a value typed as object.
 */
namespace PelvaVio.Core
{
    public interface INamedValueMap
    {
        object Value { get; }
        string Name { get; }
    }
}
