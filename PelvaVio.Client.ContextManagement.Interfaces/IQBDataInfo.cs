/*
 * Pairs a user context with the application details and the item identifier that locate one item;
 * IItemDataDetails extends this contract.
 */
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IQBDataInfo : IHaveUserContext
    {
        IApplicationContextDetails ApplicationDetails { get; }
        ItemObjectIdentifier Id { get; }
    }
}
