namespace PelvaVio.Core.Services
{
    /// <summary>
    /// Decides whether a strategy is loaded; returning false skips it.
    /// </summary>
    public delegate bool LoadFilterDelegate(ILoadStrategy strategy);
}
