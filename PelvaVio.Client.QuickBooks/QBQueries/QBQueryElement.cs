/*
 * Holds a QB ID, an SV ID, a description and a document count.
 */
namespace PelvaVio.Client.QuickBooks.QBQueries
{
    public struct QBQueryElement
    {
        public string qbID;
        public string svID;
        public string description;
        public int documentCount;

    }
}
