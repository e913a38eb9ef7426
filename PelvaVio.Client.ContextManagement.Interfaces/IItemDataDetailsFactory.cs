/*
 * Builds IItemDataDetails from application details and an item identifier, and produces a
 * refreshed instance from an existing one.
 */
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IItemDataDetailsFactory
    {
        IItemDataDetails Create(IApplicationContextDetails details, ItemObjectIdentifier id);
        IItemDataDetails Refresh(IItemDataDetails details);
    }
}
