/*
 * Generic contract whose typed Value hides the object Value of its base.
 */
namespace PelvaVio.Core
{
    public interface INamedValueMap<T> : INamedValueMap
    {
        new T Value { get; }
    }
}
