namespace PelvaVio.Core.Utils
{
    /// <summary>
    /// Converts one item of type B into an A.
    /// </summary>
    public delegate A ConvertFrom<A, B>(B item);
}
