// The product's own COM type library PelvaVio.Client.SDK.tlb, written as .NET declarations: the
// application context and its object model (documents, notes, uploads, state).
using System;
using System.Runtime.InteropServices;

namespace Interop.PelvaVio.Client.SDK
{
    /// <summary>
    /// One record (window) of the host program tied to the vault.
    /// </summary>
    [ComVisible(true), Guid("343C40C1-4474-412F-A26D-C8C16F73637A"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IApplicationContext
    {
        /// <summary>
        /// Members of a dual interface take vtable slots in the order they are declared. Inserting,
        /// removing or reordering any member, or changing its signature, breaks callers built
        /// against the type library. New members can only go after the last one.
        /// </summary>
        void Close();
        IntPtr Handle { get; }
        /// <summary>
        /// A read-write property takes two consecutive slots, the getter before the setter. IntPtr
        /// keeps the window handle pointer-sized for both 32-bit and 64-bit hosts.
        /// </summary>
        IntPtr HWndDialogOwner { get; set; }
        void SetDialogOwnerByTitle(string title);
        void SetDialogOwnerByProcess();

        /// <summary>
        /// Each read-only property becomes one get_ accessor slot, so this block takes seven slots
        /// in a row.
        /// </summary>
        string Title { get; }
        string ApplicationContextId { get; }
        string ApplicationType { get; }
        string ApplicationId { get; }
        ClientConnectionState ConnectionState { get; }
        ContextAssociationState AssociationState { get; }
        IContextState ContextState { get; }

        IContextMessage CreateMessage();
        void Refresh();
        void ClearCurrentItem();
        void AddStateMonitor(IContextStateMonitor value);
        void RemoveStateMonitor(IContextStateMonitor value);

        void AttachDocument(string filePath);
        /// <summary>
        /// Under default COM interop marshalling, a string[] parameter crosses as a SAFEARRAY of
        /// BSTRs. COM has no overloading by name, so each singular and plural variant needs its own
        /// name and its own slot.
        /// </summary>
        void AttachDocuments(string[] filePath);
        /// <summary>
        /// The WithResult variants return the created documents as an IUploadDocumentList. A caller
        /// can poll or wait on that list instead of getting nothing back.
        /// </summary>
        IUploadDocumentList AttachDocumentWithResult(string filePath);
        IUploadDocumentList AttachDocumentsWithResult(string[] filePath);
        void AttachOnlineDocument(string uri);
        IUploadDocumentList AttachOnlineDocumentWithResult(string uri);

        void Provision();
        void ProvisionAsSibling(string otherApplicationType, string otherApplicationId);

        // what the toolbar's buttons do (dialogs of the SDK)
        void Attach();
        void ViewDocuments();
        void ViewNote();
        void ViewInbox();
        void ViewMessages();
    }

    /// <summary>
    /// Tells the SDK which host object is current (new item, existing record).
    /// </summary>
    [ComVisible(true), Guid("A589215A-30E7-47DC-A6E4-0493A437D188"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextMessage
    {
        string ObjectType { get; }
        string ObjectId { get; }
        /// <summary>
        /// SetNewItem returns a separate IContextNewItem. Its Commit takes the content identity
        /// that SetRecordTypeWithId takes here directly.
        /// </summary>
        IContextNewItem SetNewItem(string objectTypeId);
        void SetRecordType(string objectTypeId);
        void SetRecordTypeWithId(string objectTypeId, string contentIdentity);
        void SetSuggestedName(string contentAutoTitle, string contentAutoDescription);
        void Commit();
    }

    /// <summary>
    /// A host object that is not stored yet.
    /// </summary>
    [ComVisible(true), Guid("3468DDFD-4A82-44F4-AFA4-8FA83A860E34"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextNewItem
    {
        void SetSuggestedName(string contentAutoTitle, string contentAutoDescription);
        void Commit(string contentIdentity);
        void AbandonItem();
    }

    /// <summary>
    /// Receives the context's state whenever it changes; implemented by the caller (or the toolbar).
    /// </summary>
    [ComVisible(true), Guid("C64B637C-5A27-4E98-AAAA-E2C234514A97"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextStateMonitor
    {
        /// <summary>
        /// The SDK calls this on an object the caller implements. That object must expose this
        /// exact interface, which COM matches by the Guid above, not by name.
        /// </summary>
        void StateChanged(IContextState state);
    }

    /// <summary>
    /// What the current context allows and holds.
    /// </summary>
    [ComVisible(true), Guid("D93FD014-DB84-4126-8175-4273B5E672A4"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextState
    {
        ClientConnectionState ConnectionState { get; }
        ContextAssociationState AssociationState { get; }
        bool IsNewItem { get; }
        bool CanAttach { get; }
        bool CanViewDocuments { get; }
        bool CanViewNote { get; }
        bool CanViewInbox { get; }
        bool CanViewMessages { get; }
        /// <summary>
        /// These four are methods, not properties, so scripting callers invoke them as calls rather
        /// than reading them.
        /// </summary>
        IContextDocumentList GetDocuments();
        IContextDocumentList GetInbox();
        IContextNoteList GetMessages();
        IContextNoteList GetNotes();
    }

    /// <summary>
    /// The documents of a vault folder (a record's folder or the inbox).
    /// </summary>
    [ComVisible(true), Guid("161AD384-1134-4F5B-A6C0-8ABF2AB6BD68"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextDocumentList
    {
        int Count { get; }
        /// <summary>
        /// This is a Flags value, so a direction and a field combine. For example, Descending |
        /// Date gives 2 | 8 = 10. With no field flag, the order is by source.
        /// </summary>
        DocumentSortOrder SortOrder { get; set; }
        IContextDocument TryGetById(string id);
        IContextDocument TryGetByOrdinal(int ordinal);
        string AutoName { get; }
        string AutoDescription { get; }
        bool CanAttach { get; }
        /// <summary>
        /// The IProgressMonitor argument is implemented by the caller. The SDK reports progress to
        /// it through SetProgress and the outcome through Complete.
        /// </summary>
        void AttachDocument(string title, string description, string fileName, IProgressMonitor progress);
        IUploadDocumentList AttachDocumentWithResult(string title, string description, string fileName, IProgressMonitor progress);
        void AttachDocuments(string description, string[] fileNames, IProgressMonitor progress);
        IUploadDocumentList AttachDocumentsWithResult(string description, string[] fileNames, IProgressMonitor progress);
        void AttachOnlineDocument(string title, string description, string uri, IProgressMonitor progress);
        IUploadDocumentList AttachOnlineDocumentWithResult(string title, string description, string uri, IProgressMonitor progress);
        bool CanMoveDocumentHere(IContextDocument document);
        void MoveDocumentHere(IContextDocument document);
        bool CanCopyDocumentHere(IContextDocument document);
        void CopyDocumentHere(IContextDocument document);
        void Refresh();
    }

    /// <summary>
    /// One document in the vault.
    /// </summary>
    [ComVisible(true), Guid("1380C616-C460-4C86-BD7E-99281348D159"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextDocument
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
        bool HasAutoName { get; }
        bool HasAutoDescription { get; }
        /// <summary>
        /// DateTime crosses COM as an OLE Automation DATE.
        /// </summary>
        DateTime CreatedOn { get; }
        DateTime ModifiedOn { get; }
        string DownloadContentUri { get; }
        /// <summary>
        /// A 64-bit long lets sizes above 2 GB pass without overflow.
        /// </summary>
        long Size { get; }
        DocumentState DocumentState { get; }
        bool CanDelete { get; }
        void Delete();
        bool CanEdit { get; }
        void Edit(string newName, string newDescription);
        void SaveAs(string fileName, IProgressMonitor progress);
        /// <summary>
        /// Despite their names, GetLinkTitle and GetFiltersStrings are read-only properties. COM
        /// therefore sees them as the accessors get_GetLinkTitle and get_GetFiltersStrings, not as
        /// methods.
        /// </summary>
        string GetLinkTitle { get; }
        string[] UsersWithAccessToDocument { get; }
        string GetIdByDisplayName(string displayName);
        string GetUserTypeByDisplayName(string displayName);
        string[] GetFiltersStrings { get; }
        void SendLink(string[] users, string message);
    }

    /// <summary>
    /// The documents an attach call created, with their upload status.
    /// </summary>
    [ComVisible(true), Guid("1ADE205A-4AEE-40CB-BAB2-36D290F65947"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUploadDocumentList
    {
        int Count { get; }
        IContextDocument TryGetByOrdinal(int ordinal);
        /// <summary>
        /// GetStatusByOrdinal gives the status of one upload. GetStatusAll and WaitAll cover the
        /// whole list.
        /// </summary>
        OperationStatus GetStatusByOrdinal(int ordinal);
        OperationStatus GetStatusAll();
        OperationStatus WaitAll(int timeout);
        OperationStatus WaitByOrdinal(int timeout, int ordinal);
    }

    /// <summary>
    /// The notes (sticky note, messages) of a vault folder.
    /// </summary>
    [ComVisible(true), Guid("0F09EE3F-5D22-45A8-9E5A-A73E5E464EA4"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextNoteList
    {
        int Count { get; }
        string AutoTitle { get; }
        bool CanAddNote { get; }
        /// <summary>
        /// In a COM interface, bool marshals by default as VARIANT_BOOL, where true is -1.
        /// </summary>
        void AddNote(bool urgent, string title, string messageBody);
        IContextNote TryGetById(string id);
        IContextNote TryGetByOrdinal(int ordinal);
        void Refresh();
    }

    /// <summary>
    /// One note.
    /// </summary>
    [ComVisible(true), Guid("CAA5DB6B-5FFC-47B6-BE40-6B07DC667043"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IContextNote
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
        bool HasAutoName { get; }
        bool HasAutoDescription { get; }
        DateTime CreatedOn { get; }
        DateTime ModifiedOn { get; }
        bool Urgent { get; }
        bool CanDelete { get; }
        void Delete();
        bool CanEdit { get; }
        /// <summary>
        /// This Edit takes urgent as its first argument, unlike IContextDocument.Edit, which takes
        /// only the name and description.
        /// </summary>
        void Edit(bool urgent, string newName, string newDescription);
    }
}
