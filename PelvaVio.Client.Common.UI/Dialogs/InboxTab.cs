/*
 * Two inbox tabs; the last two names are aliases of the first two.
 */
namespace PelvaVio.Client.Common.UI.Dialogs
{
    public enum InboxTab
    {
        AllFolder,
        QuickbookInbox,
        CustomerInboxesTab = QuickbookInbox,
        AllFolders = AllFolder
    }
}
