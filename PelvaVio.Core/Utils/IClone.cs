namespace PelvaVio.Core.Utils
{
    /// <summary>
    /// Typed copy of an object.
    /// </summary>
    public interface IClone<T>
    {
        T Clone();
    }
}
