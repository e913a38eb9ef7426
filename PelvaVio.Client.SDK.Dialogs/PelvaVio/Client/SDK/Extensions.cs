/*
 * Adds Try-style helpers. The list lookups return false with a null item when the list is null or
 * nothing matches. The context getters always fetch the list but return the matching view
 * permission. A caller must therefore check the result before using the list.
 */
using Interop.PelvaVio.Client.SDK;

namespace PelvaVio.Client.SDK
{
    public static class Extensions
    {
        public static bool TryGetByOrdinal( this IContextDocumentList list, int ordinal, out IContextDocument item )
        {
            // The assignment sits inside the comparison, so the out item is set on every path, to
            // null on failure.
            return (null != (item = list == null ? null : list.TryGetByOrdinal( ordinal )));
        }

        public static bool TryGetById( this IContextDocumentList list, string id, out IContextDocument item )
        {
            return (null != (item = list == null ? null : list.TryGetById( id )));
        }

        public static bool TryGetByOrdinal(this IContextNoteList list, int ordinal, out IContextNote item)
        {
            return (null != (item = list == null ? null : list.TryGetByOrdinal(ordinal)));
        }

        public static bool TryGetById(this IContextNoteList list, string id, out IContextNote item)
        {
            return (null != (item = list == null ? null : list.TryGetById(id)));
        }

        public static bool TryGetDocuments( this IContextState context, out IContextDocumentList list )
        {
            // The list is fetched even when the permission returned below is false.
            list = context.GetDocuments();

            return context.CanViewDocuments;
        }

        public static bool TryGetInbox( this IContextState context, out IContextDocumentList list )
        {
            list = context.GetInbox();

            return context.CanViewInbox;
        }

        public static bool TryGetMessages( this IContextState context, out IContextNoteList list )
        {
            list = context.GetMessages();

            return context.CanViewMessages;
        }

        public static bool TryGetNotes( this IContextState context, out IContextNoteList list )
        {
            list = context.GetNotes();

            // Notes are gated by CanViewNote, while messages are gated by CanViewMessages.
            return context.CanViewNote;
        }
    }
}
