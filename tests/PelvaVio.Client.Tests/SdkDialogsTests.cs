/*
 * Tests the SDK's dialogs and toolbar buttons against in-memory implementations of the SDK
 * interfaces declared at the end of the class (Notes, Note, Documents, State, Progress). Tests
 * show the real forms and drive them the way a user would: Type fills the note box and runs
 * validation, and Answer clicks a prompt's button from a timer while a handler waits on that
 * prompt. Reflection reaches the non-public ImageCollection type and the attach dialog's upload
 * handler. Results are read back from the fakes, such as Notes.Items and Documents.Attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.Dialogs;
using PelvaVio.Client.SDK.Dialogs.Events;
using PelvaVio.Client.SDK.UI.Cotrols;
using Xunit;
using Assert = Xunit.Assert;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The SDK's dialogs (051) and toolbar buttons (054) over the SDK object model: the note dialog
    /// edits the item's note or adds one, the link-company dialog offers the vault locations, the
    /// attach dialog turns scanned pages into one PDF and attaches several files only once the user
    /// confirms, and each toolbar button follows the state of the host's item.
    /// </summary>
    public class SdkDialogsTests
    {
        [Fact]
        public void NoteDialogAddsTheFirstNoteAndEditsItAfterwardsOnOkOnly()
        {
            // Notes starts empty, so the first OK has to create the note through AddNote, since
            // there is no note yet to Edit.
            var notes = new Notes();

            using (var dlg = new NoteEditDlg(notes))
            {
                // Show creates the window handles that Type's Focus and ValidateChildren act on.
                dlg.Show();
                Type(dlg, "Call the client");
                ((CheckBox)dlg.Controls.Find("_urgent", true)[0]).Checked = true;
                // Clicking the accept button is what commits the typed text; Close on its own does
                // not, as the second block shows.
                dlg.AcceptButton.PerformClick();
                dlg.Close();
            }
            Assert.Equal(1, notes.Count);
            Assert.Equal("Call the client", notes.Items[0].Description);
            Assert.True(notes.Items[0].Urgent);

            // Closed by the window's close box, not OK: what was typed is dropped.
            using (var dlg = new NoteEditDlg(notes))
            {
                dlg.Show();
                Type(dlg, "typed, then closed");
                dlg.Close();
            }
            Assert.Equal("Call the client", notes.Items[0].Description);

            // The note now exists, so OK goes through Note.Edit, which overwrites Description, and
            // Count stays at 1.
            using (var dlg = new NoteEditDlg(notes))
            {
                // Checked before Show, so the dialog loads the existing note's text when it is
                // constructed.
                Assert.Equal("Call the client", dlg.NoteText);
                dlg.Show();
                Type(dlg, "Called");
                dlg.AcceptButton.PerformClick();
                dlg.Close();
            }
            Assert.Equal(1, notes.Count);
            Assert.Equal("Called", notes.Items[0].Description);
        }

        [Fact]
        public void NoteDialogShowsWhenTheNoteWasLastModified()
        {
            var notes = new Notes();
            // The two dates differ so that the label can be shown to carry ModifiedOn and not
            // CreatedOn.
            notes.Items.Add(new Note { Description = "Called", CreatedOn = new DateTime(2020, 1, 2), ModifiedOn = new DateTime(2020, 3, 4) });

            using (var dlg = new NoteEditDlg(notes))
            {
                string lastModified = dlg.Controls.Find("_lastMod", true)[0].Text;
                // ToString("d") gives the current culture's short date, the same format the label
                // is expected to use.
                Assert.Contains(new DateTime(2020, 3, 4).ToString("d"), lastModified);
                Assert.DoesNotContain(new DateTime(2020, 1, 2).ToString("d"), lastModified);
            }
        }

        [Fact]
        public void LinkCompanyDialogPreselectsTheOnlyLocationAndLocksTheBodyWithoutAny()
        {
            // With exactly one location it is preselected, and the folder name is taken from the
            // company name.
            using (var dlg = new ProvisionCompany("Acme Ltd", new[] { "Main" }))
            {
                Assert.Equal("Main", dlg.LocationName);
                Assert.Equal("Acme Ltd", dlg.FolderName);
                Assert.True(dlg.DialogBody.Enabled);
            }

            // With no locations, nothing is selected and both the body and the OK button are
            // disabled.
            using (var dlg = new ProvisionCompany("Acme Ltd", new string[0]))
            {
                Assert.Null(dlg.LocationName);
                Assert.False(dlg.DialogBody.Enabled);
                Assert.False(dlg.AcceptButton.Enabled);
            }
        }

        [Fact]
        public void ScannedPagesBecomeOnePdfWithAPagePerImage()
        {
            // ImageCollection is not public, so it is looked up by its full name; if the name
            // changes, GetType returns null and CreateInstance throws.
            Type collectionType = typeof(ScannerDlg).Assembly.GetType("PelvaVio.Client.SDK.Dialogs.ImageCollection");
            var pages = (ICollection<Image>)Activator.CreateInstance(collectionType);
            pages.Add(new Bitmap(200, 300));
            pages.Add(new Bitmap(300, 200));

            string pdf;
            using (var output = new MemoryStream())
            {
                // The arguments are passed by position: two strings, the output stream, and a
                // Progress that ignores every report, so their order has to match SavePdfTo's
                // parameters.
                collectionType.GetMethod("SavePdfTo").Invoke(pages, new object[] { "Scan", "BelnoRen", output, new Progress() });
                // ISO-8859-1 maps each byte to exactly one char, so binary PDF content decodes
                // without loss and the text markers can still be searched.
                pdf = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(output.ToArray());
            }
            ((IDisposable)pages).Dispose();

            Assert.StartsWith("%PDF-", pdf);
            // Two images give a page count of 2, and each page's MediaBox takes its bitmap's pixel
            // width and height: 200×300, then 300×200.
            Assert.Contains("/Count 2", pdf);
            Assert.Contains("/MediaBox [0 0 200 300]", pdf);
            Assert.Contains("/MediaBox [0 0 300 200]", pdf);
            Assert.EndsWith("%%EOF\n", pdf);
        }

        [Fact]
        public void SeveralFilesAreAttachedOnlyWhenTheUserConfirmsAndANoLeavesTheDialogOpen()
        {
            var documents = new Documents();
            var files = new[] { "a.pdf", "b.pdf" };
            using (var dlg = new ScannerDlg(documents, null))
            {
                dlg.Show();
                // Answering No must leave the dialog open, with no OK result and nothing attached.
                Answer(dlg, "No", files);
                Assert.True(dlg.Visible);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
                // Attached is still null because neither AttachDocument nor AttachDocuments has
                // been called.
                Assert.Null(documents.Attached);

                Answer(dlg, "Yes", files);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                // AttachDocuments stores the given array, and Assert.Equal compares the two arrays
                // element by element.
                Assert.Equal(files, documents.Attached);
            }
        }

        /// <summary>The user picks several files in the attach dialog and answers its prompt.</summary>
        private static void Answer(ScannerDlg dlg, string answer, string[] files)
        {
            // A Windows Forms timer ticks on the UI thread, so the ticks get through while the
            // prompt's modal loop is running inside the handler invoked below; it keeps ticking
            // every 200 ms until it is disposed.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a snapshot because clicking a button closes its form and
                    // changes OpenForms. Removing "&" lets a mnemonic caption such as "&Yes" match
                    // "Yes".
                    foreach (Form prompt in Application.OpenForms.Cast<Form>().Where(f => f != dlg).ToList())
                        foreach (Button button in prompt.Controls.OfType<Button>().Where(b => b.Text.Replace("&", "") == answer))
                            button.PerformClick();
                };
                timer.Start();
                // The handler is non-public and is called with a null sender; Invoke returns only
                // after the prompt has been answered, and the timer is disposed after that.
                typeof(ScannerDlg).GetMethod("ScannerOnUploadFiles", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dlg, new object[] { null, new UploadFilesEventArgs(files) });
            }
        }

        [Fact]
        public void ToolbarButtonsFollowTheStateOfTheHostItem()
        {
            var attach = new AttachButton();
            var provision = new ProvisionButton();
            var logon = new LogonButton();

            // Connected and associated with CanAttach set, only the attach button shows, enabled;
            // provision and logon are hidden.
            var linked = new State { Connection = ClientConnectionState.Connected, Association = ContextAssociationState.Associated, CanAttach = true };
            attach.StateChanged(linked);
            provision.StateChanged(linked);
            logon.StateChanged(linked);
            Assert.True(attach.Visible && attach.Enabled);
            Assert.False(provision.Visible);
            Assert.False(logon.Visible);

            // Unassociated, attach hides and provision shows, enabled; logon is not updated by
            // this state.
            var unlinked = new State { Connection = ClientConnectionState.Connected, Association = ContextAssociationState.Unassociated };
            attach.StateChanged(unlinked);
            provision.StateChanged(unlinked);
            Assert.False(attach.Visible);
            Assert.True(provision.Visible && provision.Enabled);

            var signedOut = new State { Connection = ClientConnectionState.SignedOut };
            logon.StateChanged(signedOut);
            Assert.True(logon.Visible && logon.Enabled);
            // The connection state combines flags with |: adding NetworkDown to SignedOut keeps
            // the logon button visible but disables it.
            logon.StateChanged(new State { Connection = ClientConnectionState.SignedOut | ClientConnectionState.NetworkDown });
            Assert.True(logon.Visible);
            Assert.False(logon.Enabled);
        }

        /// <summary>What the user types into the note.</summary>
        private static void Type(Form dlg, string text)
        {
            var box = (TextBox)dlg.Controls.Find("_txtNote", true)[0];
            // Focus, then setting the text, then ValidateChildren runs the box's validation
            // handlers as if the user had typed and left it.
            box.Focus();
            box.Text = text;
            dlg.ValidateChildren();
        }

        /// <summary>
        /// Ignores every status and progress report from the PDF writer.
        /// </summary>
        private sealed class Progress : IProgressMonitor
        {
            public void Complete(OperationStatus status, string errorMessage) { }
            public void SetProgress(int percentComplete, string statusMessage) { }
        }

        /// <summary>
        /// Only the connection, the association and CanAttach vary; everything else reports false
        /// or null.
        /// </summary>
        private sealed class State : IContextState
        {
            public ClientConnectionState Connection;
            public ContextAssociationState Association;
            public bool CanAttach;
            public ClientConnectionState ConnectionState { get { return Connection; } }
            public ContextAssociationState AssociationState { get { return Association; } }
            public bool IsNewItem { get { return false; } }
            /// <summary>
            /// Implemented explicitly because the public field CanAttach already takes that member
            /// name.
            /// </summary>
            bool IContextState.CanAttach { get { return CanAttach; } }
            public bool CanViewDocuments { get { return false; } }
            public bool CanViewNote { get { return false; } }
            public bool CanViewInbox { get { return false; } }
            public bool CanViewMessages { get { return false; } }
            public IContextDocumentList GetDocuments() { return null; }
            public IContextDocumentList GetInbox() { return null; }
            public IContextNoteList GetMessages() { return null; }
            public IContextNoteList GetNotes() { return null; }
        }

        /// <summary>The item's documents; only the calls the attach dialog makes do anything.</summary>
        private sealed class Documents : IContextDocumentList
        {
            /// <summary>
            /// Holds the file names of the last attach call, and stays null until one is made.
            /// </summary>
            public string[] Attached;
            public int Count { get { return 0; } }
            public DocumentSortOrder SortOrder { get; set; }
            public IContextDocument TryGetById(string id) { return null; }
            public IContextDocument TryGetByOrdinal(int ordinal) { return null; }
            public string AutoName { get { return "Acme Ltd"; } }
            public string AutoDescription { get { return "Invoice 1"; } }
            public bool CanAttach { get { return true; } }
            /// <summary>
            /// A single attach is stored as a one-element array, so the same assertion works for
            /// both attach paths.
            /// </summary>
            public void AttachDocument(string title, string description, string fileName, IProgressMonitor progress) { Attached = new[] { fileName }; }
            public IUploadDocumentList AttachDocumentWithResult(string title, string description, string fileName, IProgressMonitor progress) { throw new NotSupportedException(); }
            public void AttachDocuments(string description, string[] fileNames, IProgressMonitor progress) { Attached = fileNames; }
            public IUploadDocumentList AttachDocumentsWithResult(string description, string[] fileNames, IProgressMonitor progress) { throw new NotSupportedException(); }
            public void AttachOnlineDocument(string title, string description, string uri, IProgressMonitor progress) { throw new NotSupportedException(); }
            public IUploadDocumentList AttachOnlineDocumentWithResult(string title, string description, string uri, IProgressMonitor progress) { throw new NotSupportedException(); }
            public bool CanMoveDocumentHere(IContextDocument document) { return false; }
            public void MoveDocumentHere(IContextDocument document) { throw new NotSupportedException(); }
            public bool CanCopyDocumentHere(IContextDocument document) { return false; }
            public void CopyDocumentHere(IContextDocument document) { throw new NotSupportedException(); }
            public void Refresh() { }
        }

        /// <summary>The item's notes as the SDK's object model would hold them.</summary>
        private sealed class Notes : IContextNoteList
        {
            /// <summary>
            /// Public so that tests can seed notes and read them back directly.
            /// </summary>
            public readonly List<Note> Items = new List<Note>();
            public int Count { get { return Items.Count; } }
            public string AutoTitle { get { return "Acme Ltd"; } }
            public bool CanAddNote { get { return true; } }
            /// <summary>
            /// The title becomes Name and the body becomes Description; a new note has default
            /// dates.
            /// </summary>
            public void AddNote(bool urgent, string title, string messageBody) { Items.Add(new Note { Urgent = urgent, Name = title, Description = messageBody }); }
            /// <summary>
            /// Every Note has Id "1", so "1" finds the first note and any other id finds none.
            /// </summary>
            public IContextNote TryGetById(string id) { return Items.Find(n => n.Id == id); }
            /// <summary>
            /// Ordinals at or past Count give null instead of throwing.
            /// </summary>
            public IContextNote TryGetByOrdinal(int ordinal) { return ordinal < Items.Count ? Items[ordinal] : null; }
            public void Refresh() { }
        }

        private sealed class Note : IContextNote
        {
            public string Id { get { return "1"; } }
            public string Name { get; set; }
            public string Description { get; set; }
            public bool HasAutoName { get { return false; } }
            public bool HasAutoDescription { get { return false; } }
            public DateTime CreatedOn { get; set; }
            public DateTime ModifiedOn { get; set; }
            public bool Urgent { get; set; }
            public bool CanDelete { get { return true; } }
            public void Delete() { }
            public bool CanEdit { get { return true; } }
            /// <summary>
            /// Edit replaces all three fields at once, the urgency flag included.
            /// </summary>
            public void Edit(bool urgent, string newName, string newDescription) { Urgent = urgent; Name = newName; Description = newDescription; }
        }
    }
}
