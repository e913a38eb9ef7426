/*
 * Drives the document-vault integration as an accounting add-on would: it signs in, opens the
 * company file's context, then runs four uploads. Each action runs through Step, which counts and
 * prints a failure without stopping the later steps. A failed sign-in returns 1 at once. A failed
 * company-file open skips the uploads, but the integration is still disposed. Exit codes are 2 for
 * too few arguments, 1 when any step failed, and 0 otherwise.
 */
using System;
using System.IO;
using Interop.SVClientIntegration;
using PelvaVio.Client.Integration.QuickBooks.Implementation;

namespace QBIntegrationExample
{
    /// <summary>
    /// What a QuickBooks add-on does with the integration: sign in to the vault, open the company
    /// file's context, then file a document under a transaction, one in the inbox, a link, and one
    /// document under two transactions.
    /// usage: QBIntegrationExample user password companyFile file [transactionType transactionId]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: QBIntegrationExample user password companyFile file [transactionType transactionId]");
                return 2;
            }
            // The file path is made absolute here, so a relative path resolves against the current
            // directory before it reaches the integration.
            string user = args[0], password = args[1], companyFile = args[2], file = Path.GetFullPath(args[3]);
            // Without the two optional arguments the transaction defaults to type Invoice with a
            // fixed id.
            string txnType = args.Length > 4 ? args[4] : "Invoice";
            string txnId = args.Length > 5 ? args[5] : "1-1234567890";
            int failures = 0;

            // COM callers create it by ProgId "BelnoRen.Integration"; in .NET it is the class itself.
            ISVIntegrationInterface integration = new SVIntegrationClass();
            ISVAuthenticationToken session = null;
            // The lambda assigns session, so it stays null when Authenticate threw; the null check
            // after Step is how a failed sign-in is seen.
            Step("sign in as " + user, ref failures, () => session = integration.Authenticate(user, password));
            if (session == null)
                return 1;

            ISVQBApplicationContext company = null;
            Step("open company file " + companyFile, ref failures, () => company = session.InitializeApplicationContext(companyFile));
            if (company != null)
            {
                Step("upload " + Path.GetFileName(file) + " to " + txnType + " " + txnId, ref failures,
                    () => company.UploadDocument(txnType, txnId, file, Path.GetFileName(file), "Filed by QBIntegrationExample"));
                Step("upload " + Path.GetFileName(file) + " to the inbox", ref failures,
                    () => company.UploadDocumentToInbox(file));
                Step("link http://example.com/statement.pdf to the inbox", ref failures,
                    () => company.UploadAnOnlineDocumentToInbox("http://example.com/statement.pdf", "statement.pdf", "Statement link"));
                // A pending upload collects associations and sends once at CommitUpload. The
                // second association reuses the id with -2 appended, so 1-1234567890 becomes
                // 1-1234567890-2.
                Step("one upload for two transactions", ref failures, () =>
                {
                    ISVQBPendingUpload pending = company.CreatePendingDocumentUpload(file);
                    pending.AddTransactionAssociation(txnType, txnId, "shared " + Path.GetFileName(file), "Filed for two transactions");
                    pending.AddTransactionAssociation(txnType, txnId + "-2");
                    pending.CommitUpload();
                });
            }
            ((IDisposable)integration).Dispose();
            // The failures count covers every Step, including sign-in and the company-file open.
            Console.WriteLine(failures == 0 ? "done" : "done, " + failures + " step(s) failed");
            return failures == 0 ? 0 : 1;
        }

        /// <summary>
        /// Prints the label, runs the action, then prints ok or the exception type and message. Any
        /// exception increments failures by reference, so Main gets the total and Step never
        /// rethrows.
        /// </summary>
        private static void Step(string what, ref int failures, Action action)
        {
            Console.Write(what + ": ");
            try
            {
                action();
                Console.WriteLine("ok");
            }
            catch (Exception ex)
            {
                failures++;
                Console.WriteLine("failed: " + ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
