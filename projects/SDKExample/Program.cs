/*
 * Exercises the vault client SDK through its COM classes as a host program would, writing each
 * result to the console. Main reads the SDK version and connection state, requests logon, and
 * unlocks with the optional client id. It then opens an application context and hands it to
 * ShowContext, which associates it if needed, sets the current record, and walks attachments,
 * inbox, a download and notes. Toolbar then opens a context through the toolbar control in a small
 * form, and Utils queries the company-file data access twice. Each stage catches its own failures
 * so later stages still run, and Unload ends the session before Main returns 0.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using Interop.PelvaVio.Client.SDK.Utils;
using PelvaVio.Client.SDK;

namespace SDKExample
{
    /// <summary>
    /// Does the outside program's part: the calls a host program makes on the SDK's COM classes,
    /// with the client (PelvaVio.exe) running and signed in or not.
    /// Usage: SDKExample [client-id [company-file]]   (the client id is the one the program was given
    /// for Unlock; without it the SDK refuses to open application contexts. The company file is the
    /// QuickBooks company file CreateQBDataAccess looks at.)
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms and the COM objects here run on this single-threaded apartment thread.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // A missing first argument leaves clientId null, which skips both the SDK's and the
            // toolbar's Unlock.
            string clientId = args.Length > 0 ? args[0] : null;

            BelnoRenClient client = new BelnoRenClient();
            // The same object is used through the SDK interface and, at the end, directly for
            // Unload.
            IBelnoRenClientSDK sdk = client;

            ISDKVersion version = sdk.SDKVersion;
            Console.WriteLine("SDKVersion: {0}.{1}", version.Major, version.Minor);
            Console.WriteLine("ConnectionState: {0}", sdk.ConnectionState);

            // InitiateLogon is called before Logon, and Logon's result is what gets printed.
            sdk.InitiateLogon();
            Console.WriteLine("InitiateLogon: requested");
            Console.WriteLine("Logon: {0}", sdk.Logon());

            if (clientId != null)
            {
                sdk.Unlock(clientId);
                Console.WriteLine("Unlock: {0}", clientId);
            }

            try
            {
                // Takes the application type, a context id and a display name. The same id is
                // reused by OpenToolbar and WriteAssociation, so all three name one context.
                IApplicationContext context = sdk.Open("QuickBooks", "SDKExample-Company-1", "Example Company");
                ShowContext(context);
                // Close is skipped when ShowContext throws; the catch below only prints.
                context.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Open: refused ({0}: {1})", e.GetType().Name, e.Message);
            }

            Toolbar(clientId);
            // The second argument is the company file. Without it, a path in the temporary folder
            // is used, and nothing here creates that file.
            Utils(args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "Example Company.QBW"));

            client.Unload();
            Console.WriteLine("Unload: done");
            return 0;
        }

        /// <summary>
        /// Prints the context's id and states, then runs the host-side steps against it in order.
        /// Attach comes before the download, so a just-uploaded file can be the document saved.
        /// </summary>
        private static void ShowContext(IApplicationContext context)
        {
            Console.WriteLine("Context {0}: {1} / {2}", context.ApplicationContextId, context.ConnectionState, context.AssociationState);
            // Only an unassociated context is provisioned, and AssociationState is read again
            // afterwards to print the dialog's outcome.
            if (context.AssociationState == ContextAssociationState.Unassociated)
            {
                // The user links the company to a vault folder (the SDK's dialog).
                context.Provision();
                Console.WriteLine("Provision: {0}", context.AssociationState);
            }
            // The record the host program shows: an existing record of type "Invoice".
            IContextMessage message = context.CreateMessage();
            // The record is set and committed before ContextState is read, so the flags printed
            // next are taken with this record in place.
            message.SetRecordTypeWithId("Invoice", "INV-1001");
            message.SetSuggestedName("Invoice 1001", "Invoice 1001 of Example Company");
            message.Commit();
            IContextState state = context.ContextState;
            Console.WriteLine("  CanAttach={0} CanViewDocuments={1} CanViewNote={2} CanViewInbox={3}",
                state.CanAttach, state.CanViewDocuments, state.CanViewNote, state.CanViewInbox);

            IContextDocumentList documents = state.GetDocuments();
            Console.WriteLine("  Documents: {0} (auto name \"{1}\")", documents.Count, documents.AutoName);
            // Attaching is tried only when the state allows it; otherwise the document count
            // printed above is not re-read.
            if (state.CanAttach)
            {
                // The content carries the current time, so each run writes different text to the
                // same path.
                string file = Path.Combine(Path.GetTempPath(), "SDKExample.txt");
                File.WriteAllText(file, "Attached by SDKExample at " + DateTime.Now);
                var progress = new Progress();
                try
                {
                    // The first two arguments are passed as null. WaitAll is given 30000, and its
                    // return value is printed as the status.
                    IUploadDocumentList uploads = documents.AttachDocumentWithResult(null, null, file, progress);
                    Console.WriteLine("  Upload list: {0} item(s), status {1}", uploads.Count, uploads.WaitAll(30000));
                }
                catch (Exception e)
                {
                    Console.WriteLine("  Attach: failed ({0}: {1})", e.GetType().Name, e.Message);
                }
                // This is printed even after a failed attach; Result keeps its initial text unless
                // the SDK called Complete.
                Console.WriteLine("  Attach progress: {0}", progress.Result);
                // The list is refreshed before recounting, so the second count is read after the
                // upload.
                documents.Refresh();
                Console.WriteLine("  Documents: {0}", documents.Count);
            }
            IContextDocumentList inbox = state.GetInbox();
            Console.WriteLine("  Inbox: {0}", inbox.Count);
            // Takes the first attached document, or the first inbox one when there is nothing at
            // ordinal 0; when both are null the download is skipped.
            IContextDocument document = documents.TryGetByOrdinal(0) ?? inbox.TryGetByOrdinal(0);
            if (document != null)
            {
                Console.WriteLine("  Document: {0} \"{1}\" {2} bytes, {3}", document.Id, document.Name, document.Size, document.DocumentState);
                var progress = new Progress();
                // The copy keeps the document's extension, so a document named report.pdf is saved
                // as SDKExample-download.pdf in the temporary folder.
                string copy = Path.Combine(Path.GetTempPath(), "SDKExample-download" + Path.GetExtension(document.Name));
                document.SaveAs(copy, progress);
                // Prints 0 bytes when no file was written at the copy path.
                Console.WriteLine("  SaveAs: {0} ({1} bytes)", progress.Result, File.Exists(copy) ? new FileInfo(copy).Length : 0);
            }

            IContextNoteList notes = state.GetNotes();
            Console.WriteLine("  Notes: {0}", notes.Count);
            // A note is added only when the list allows it, and the first argument is passed as
            // false.
            if (notes.CanAddNote)
            {
                notes.AddNote(false, "From SDKExample", "A note added through the SDK");
                // Reads the note at ordinal 0 after adding; the null checks let an empty list
                // print blank name and description.
                IContextNote note = notes.TryGetByOrdinal(0);
                Console.WriteLine("  Note: \"{0}\" / \"{1}\"", note == null ? null : note.Name, note == null ? null : note.Description);
            }
        }

        /// <summary>
        /// The host program's progress display for uploads and downloads.
        /// </summary>
        private sealed class Progress : IProgressMonitor
        {
            /// <summary>
            /// Starts as (not completed) and changes only in Complete, so an operation that never
            /// reported back shows this text.
            /// </summary>
            public string Result = "(not completed)";

            /// <summary>
            /// Intermediate percentages are ignored; only the final outcome is kept.
            /// </summary>
            public void SetProgress(int percentComplete, string statusMessage)
            {
            }

            public void Complete(OperationStatus status, string errorMessage)
            {
                // With no error text only the status name is kept; with message m it becomes the
                // status name, a colon and m.
                Result = string.IsNullOrEmpty(errorMessage) ? status.ToString() : status + ": " + errorMessage;
            }
        }

        /// <summary>
        /// The toolbar control in a window of the host program: colours, then OpenToolbar.
        /// </summary>
        private static void Toolbar(string clientId)
        {
            // The form and the toolbar are disposed at the end of the using blocks, even when
            // OpenToolbar throws.
            using (Form host = new Form())
            using (BelnoRenToolbar toolbar = new BelnoRenToolbar())
            {
                host.Text = "SDKExample host";
                host.ClientSize = new Size(300, 420);
                // Docked left inside a 300 by 420 client area, so it takes the form's left edge at
                // full height.
                toolbar.Dock = DockStyle.Left;
                host.Controls.Add(toolbar);

                toolbar.BackgroundGradient = true;
                // Colours are passed as ARGB integers and read back through Color.FromArgb to
                // print their names.
                toolbar.BackgroundColor = Color.SteelBlue.ToArgb();
                toolbar.BackgroundGradientColor = Color.LightSteelBlue.ToArgb();
                Console.WriteLine("Toolbar colours: gradient={0} color={1} gradientColor={2}",
                    toolbar.BackgroundGradient, Color.FromArgb(toolbar.BackgroundColor).Name, Color.FromArgb(toolbar.BackgroundGradientColor).Name);

                // The form is shown and messages are pumped once before OpenToolbar, so the
                // control is on screen when it opens.
                host.Show();
                Application.DoEvents();
                try
                {
                    // The toolbar is unlocked on its own, separately from the Unlock already
                    // called on the SDK object.
                    if (clientId != null)
                        toolbar.Unlock(clientId);
                    IApplicationContext context = toolbar.OpenToolbar("QuickBooks", "SDKExample-Company-1", "Example Company");
                    Console.WriteLine("OpenToolbar: {0} / {1}", context.ConnectionState, context.AssociationState);
                }
                catch (Exception e)
                {
                    Console.WriteLine("OpenToolbar: refused ({0}: {1})", e.GetType().Name, e.Message);
                }
                // Time for a screenshot of the host window (SDKEXAMPLE_SHOW_MS, default 0).
                int ms;
                // A missing or non-numeric value leaves ms at 0, so the loop below ends at once.
                int.TryParse(Environment.GetEnvironmentVariable("SDKEXAMPLE_SHOW_MS"), out ms);
                // Keeps pumping messages with 50 ms sleeps until the deadline; a value of 2000
                // gives about 40 rounds.
                for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; )
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                host.Close();
            }
        }

        /// <summary>
        /// Calls both data-access factories on the same company file, the plain one first and then
        /// the Ex variant with true. A failure is printed and the other call still runs.
        /// </summary>
        private static void Utils(string company)
        {
            IBelnoRenClientUtils utils = new BelnoRenClientUtils();
            foreach (bool ex in new[] { false, true })
            {
                try
                {
                    IBelnoRenQBDataAccess access = ex
                        ? utils.CreateQBDataAccessEx(company, "SDKExample", true)
                        : utils.CreateQBDataAccess(company, "SDKExample");
                    Console.WriteLine("{0}: type={1} id={2} title={3}", ex ? "CreateQBDataAccessEx" : "CreateQBDataAccess",
                        access.ApplicationType, access.ApplicationId ?? "(none)", access.Title ?? "(none)");
                    // Only the plain access writes the association, and only when it reports no
                    // application id.
                    if (!ex && access.ApplicationId == null)
                    {
                        // The host program links the company file to its application context.
                        access.WriteAssociation("SDKExample-Company-1");
                        Console.WriteLine("WriteAssociation: SDKExample-Company-1");
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0}: failed ({1}: {2})", ex ? "CreateQBDataAccessEx" : "CreateQBDataAccess", e.GetType().Name, e.Message);
                }
            }
        }
    }
}
