/*
 * Enumerates the three edition values, edUS, edCA and edUK.
 */
namespace PelvaVio.Client.QuickBooks
{
    public enum ENEdition
    {
        edUS,
        edCA,
        edUK
    }
}
