using System.Runtime.InteropServices;

[assembly: Guid("322c808a-66b8-4d27-900c-b4451a38dd95")]
[assembly: ComVisible(true)]

namespace Interop.SVClientIntegration
{
    /// <summary>
    /// The entry object of the integration (co-class SVIntegrationClass, ProgId "BelnoRen.Integration"):
    /// signs a user in to the vault.
    /// </summary>
    [Guid("53d5edbe-b140-4567-bc78-f1fdbaf58dfb")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface ISVIntegrationInterface
    {
        /// <summary>
        /// Signs in with the user's e-mail and password; throws when the server refuses them.
        /// </summary>
        [DispId(1)]
        ISVAuthenticationToken Authenticate(string userEmail, string userPassword);
    }

    /// <summary>
    /// A signed-in session (co-class BelnoRenContext): opens the context of one QuickBooks company file.
    /// </summary>
    [Guid("2880c38a-a793-4e77-a65e-0ab4f692e687")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface ISVAuthenticationToken
    {
        /// <summary>
        /// The company file must be linked to the vault (its "AppContext" data extension).
        /// </summary>
        [DispId(1)]
        ISVQBApplicationContext InitializeApplicationContext(string companyFilePath);
    }

    /// <summary>
    /// One company file's link to the vault (co-class SVQBApplicationContext): files documents under a
    /// QuickBooks transaction's folder or in the company's inbox. Names and descriptions left out are
    /// made automatically.
    /// </summary>
    [Guid("4bd92cd8-a8b2-4c2d-ac5a-a7a3a456f2f6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface ISVQBApplicationContext
    {
        [DispId(1)]
        void UploadDocument(string qbTransactionType, string qbTransactionId, string filePath);
        [DispId(2)]
        void UploadDocument(string qbTransactionType, string qbTransactionId, string filePath, string documentName, string documentDescription);
        [DispId(3)]
        void UploadDocumentToInbox(string filePath);
        [DispId(4)]
        void UploadDocumentToInbox(string filePath, string documentName, string documentDescription);
        /// <summary>
        /// Files a link to an online document (an absolute URI); nothing is uploaded.
        /// </summary>
        [DispId(5)]
        void UploadAnOnlineDocument(string qbTransactionType, string qbTransactionId, string Uri);
        [DispId(6)]
        void UploadAnOnlineDocument(string qbTransactionType, string qbTransactionId, string Uri, string documentName, string documentDescription);
        [DispId(7)]
        void UploadAnOnlineDocumentToInbox(string Uri);
        [DispId(8)]
        void UploadAnOnlineDocumentToInbox(string Uri, string documentName, string documentDescription);
        /// <summary>
        /// One file for several transactions: add the transactions, then commit.
        /// </summary>
        [DispId(9)]
        ISVQBPendingUpload CreatePendingDocumentUpload(string filePath);
        [DispId(10)]
        ISVQBPendingUpload CreatePendingOnlineDocumentUpload(string Uri);
    }

    /// <summary>
    /// A document waiting to be filed under one or more transactions (co-class SVPendingUpload).
    /// </summary>
    [Guid("238856d5-5693-4fe5-9f7b-737c6295165e")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface ISVQBPendingUpload
    {
        [DispId(1)]
        void AddTransactionAssociation(string qbTransactionType, string qbTransactionId);
        [DispId(2)]
        void AddTransactionAssociation(string qbTransactionType, string qbTransactionId, string documentName, string documentDescription);
        /// <summary>
        /// Uploads the document once, under the first transaction, and copies it to the others.
        /// </summary>
        [DispId(3)]
        void CommitUpload();
    }
}
