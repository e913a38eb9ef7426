/*
 * Splits QuickBooks objects into two classes: lists and transactions.
 */
namespace PelvaVio.Client.QuickBooks
{
    public enum QBObjectClass
    {
        List,
        Transaction
    }
}
