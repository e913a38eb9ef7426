/*
 * Factory that opens an IContextDataAccess for a given QuickBooks database.
 */
namespace PelvaVio.Client.QuickBooks
{
    public interface IContextDataLayer
    {
        IContextDataAccess Create(QuickBooksDatabase database);
    }
}
