/*
 * Exposes a read-only file path for whatever implements it.
 */
namespace PelvaVio.Client.QuickBooks
{
    public interface IQuickBooksPath
    {
        string FilePath { get; }
    }
}
