/*
 * Names the 49 taskpad icon images, each ending in _48; the values are implicit, counting up from
 * zero in declaration order.
 */
namespace PelvaVio.Client.Common.UI.Taskpad
{
    public enum TaskpadIcons
    {
        about_48,
        attach_48,
        backup_48,
        btn_inbox_48,
        btn_notify_48,
        btn_signin_48,
        cabinet_48,
        collection_accounting_48,
        connected_desktop_48,
        database_48,
        folder_add_48,
        folder_document_48,
        folder_document_pending_48,
        folder_empty_48,
        help_48,
        home_48,
        inbox_48,
        inbox_attach_48,
        inbox_pelvavio_48,
        info_48,
        mime_archive_48,
        mime_doc_48,
        mime_images_48,
        mime_msg_48,
        mime_other_48,
        mime_pdf_48,
        mime_ppt_48,
        mime_txt_48,
        mime_www_48,
        mime_xls_48,
        note_normal_48,
        note_normal_full_48,
        note_normal_full_pending_48,
        note_urgent_48,
        note_urgent_pending_48,
        notify_48,
        options_48,
        restore_48,
        sphere_lock_48,
        Template_48,
        transfer_48,
        warning_48,
        webdrive_48,
        webportal_48,
        /// <summary>
        /// From here on the names are out of alphabetical order; inserting a name above them would
        /// renumber every later member, since no values are set.
        /// </summary>
        updates_48,
        scansnap_48,
        qb_learnmore_48,
        outlook_48,
        import_48
    }
}
