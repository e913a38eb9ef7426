namespace PelvaVio.Core.Utils
{
    /// <summary>
    /// An object that holds its items as an array.
    /// </summary>
    public interface IItemContainer<T>
    {
        T[] Items { get; }
    }
}
