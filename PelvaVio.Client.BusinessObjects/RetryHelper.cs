/*
 * Holds one shared constant: a retry limit of three.
 */
namespace PelvaVio.Client.BusinessObjects
{
    public static class RetryHelper
    {
        public static readonly int RETRY_LIMIT = 3;
    }
}
