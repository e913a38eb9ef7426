/*
 * Refresh context whose Refresh does nothing, for callers that need no reload.
 */
namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    internal class IgnoreRefreshContext : IRefreshContext
    {
        void IRefreshContext.Refresh()
        { }
    }
}
