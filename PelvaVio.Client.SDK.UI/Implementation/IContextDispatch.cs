/*
 * Describes a context's application type and id, plus calls to set, abandon or commit an item and
 * to create one from a message.
 */
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK.UI.Implementation
{
    internal interface IContextDispatch
    {
        string ApplicationType { get; }
        string ApplicationContextId { get; }
        void SetCurrentItem(SDKItemDetails details);
        void AbandonObject(SDKItemDetails details);
        void CommitObject(SDKItemDetails oldDetails, SDKItemDetails newDetails);
        IContextNewItem CreateNew(ContextMessage msg);
    }
}
