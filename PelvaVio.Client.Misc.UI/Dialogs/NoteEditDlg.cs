/*
 * Edits one note in a modal dialog. A multiline body, an urgency check box and a last-modified
 * label are bound through one BindingSource to a NoteInfo that comes from an INoteEditTask. The
 * constructor wires the controls against the NoteInfo type. OnShown then loads the real note,
 * registers with the event broker and sets up a deferred context switch. The note is saved back
 * through the task when the form closes, or when OnNewContext swaps in another task; both loads go
 * through SetCurrentNote. Broker events about a lost connection or a closing context cancel and
 * close the dialog.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

using PelvaVio.Client.Artwork;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Misc.UI.Dialogs
{
	public class NoteEditDlg : PelvaVio.Client.Common.UI.Dialogs.DialogBox, IHaveUserContext
	{
		private TextBox _txtNote;
		private CheckBox _urgent;
		private Label _lastMod; 
		private INoteEditTask _context = null;
		private BindingSource _binding;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Falls back to an InvalidNoteEdit context when no task is supplied.
		/// </summary>
		public NoteEditDlg() : this(new InvalidNoteEdit())      
        {}

        /// <summary>
        /// MakeBody runs before the base constructor, so the same TextBox can be handed to
        /// DialogBox as its body and also kept in _txtNote by the private constructor.
        /// </summary>
        public NoteEditDlg(INoteEditTask context) : this(context, MakeBody())
        {}

        private NoteEditDlg(INoteEditTask context, TextBox body)
			: 
                base(PelvaVio.Client.Common.UI.Dialogs.DialogHeaderStyle.Plain, 
                     PelvaVio.Client.Common.UI.Dialogs.DialogFooterStyle.AcceptAndCancel,
                     body)
		{
			Icon = ClientArtwork.ico_note_16;
			_context = context;
			_txtNote = body;
			
			InitializeComponent();
			HeaderImage = ClientArtwork.note_normal_full_48;
				
			_urgent = new CheckBox();
			_urgent.Name = "_urgent";
			_urgent.Text = Resources.MarkUrgent;
			_urgent.AutoSize = true;
			_urgent.Location = new Point(10,4);
            _urgent.BackColor = Color.Transparent;
			// The check box and the label below it sit in the footer's button panel, at y=4 and
			// y=24.
			DialogButtonPanel.Controls.Add(_urgent);

            // Tab order starts at the urgency box and then goes to Cancel.
            _urgent.TabIndex = 0;
            CancelButton.TabIndex = 1;

			_lastMod = new Label();
			_lastMod.Name = "_lastMod";
			_lastMod.Text = string.Empty;
			_lastMod.AutoSize = true;
			_lastMod.Location = new Point(10,24);
            _lastMod.BackColor = Color.Transparent;
            _lastMod.ForeColor = Color.Gray;
			DialogButtonPanel.Controls.Add(_lastMod);

			// InitializeComponent does not create the container, so it is made here; it owns the
			// BindingSource and is disposed in Dispose.
			if (components == null) components = new System.ComponentModel.Container();

			_binding = new BindingSource(components);
			// Binding to the NoteInfo type lets the bindings below be created before any note
			// exists, and SetCurrentNote later replaces it with a real instance. Until that
			// happens, the is-NoteInfo test in OnFormClosing fails, so nothing is saved.
			_binding.DataSource = typeof(NoteInfo);

			_txtNote.DataBindings.Add(new Binding("Text", _binding, "Content", true));
			_urgent.DataBindings.Add(new Binding("Checked", _binding, "Urgent", true));
			// The form's own IsUrgent is bound to the same Urgent field, so ticking the check box
			// restyles the body colour and the header image through the IsUrgent setter.
			DataBindings.Add(new Binding("IsUrgent", _binding, "Urgent", true));

			this.Disposed += new EventHandler(OnDisposed);
			this.FormClosing += new FormClosingEventHandler(OnFormClosing);

            // Titles stay empty until OnShown reads them from the context.
            TitleText    = string.Empty;
            SubTitleText = string.Empty;
        }

        #region IHaveUserContext Members

        IUserContext IHaveUserContext.Context
        {
            get { return _context.Context; }
        }

        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            try
            {
                // Input is disabled while the note loads; the finally block re-enables it on both
                // success and failure.
                Enabled = false;
                SetCurrentNote(_context.ContextTitle, _context.ContextSubTitle, _context.Write, _context.Note);
                Enabled = true;

                // subscribe to events (has to be done AFTER we are properly constructed!)
                ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);

                // Puts the caret after the last character with nothing selected; for example, a
                // 40-character note leaves the cursor at position 40.
                _txtNote.SelectionLength = 0;
                _txtNote.SelectionStart  = _txtNote.Text.Length;
                _txtNote.Focus(); 
            }
            catch(Exception ex)
            {
                // A load failure is logged and the dialog closes. If the failure came before
                // SetCurrentNote bound a note, OnFormClosing finds no NoteInfo and saves nothing.
                Logger.Error(ex);
                // problems setting up a note
                Close();
            }
            finally
            {
                Enabled = true;
                // Hands this dialog to DeferredContextSwitch, with OnNewContext as the callback
                // that receives the next INoteEditTask.
                new DeferredContextSwitch<NoteEditDlg, INoteEditTask>(this, OnNewContext);
            }
        }

        /// <summary>
        /// Runs on every close, including Cancel and closes forced by broker events, whatever the
        /// DialogResult. e.Cancel is never set, so a failed save is reported and the dialog still
        /// closes.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
            // when we get here the user must have accepted the dialog or closed it somehow.
            try
            {
                if (_context != null && _context.Enabled && _binding.DataSource is NoteInfo)
                    _context.SaveNote(_binding.DataSource as NoteInfo);
            }
            catch(System.OperationCanceledException)
            {
                // here just to let the dialog close
            }
            catch(System.Data.OperationAbortedException)
            {
                // here just to let exceptions caused by the OperationCanceledException to pass
            }
            catch(System.Threading.ThreadAbortException)
            {
                // here to unsupress threadabort exception
                throw;
            }
            catch(Exception ex)
            {
                // error saving
                ExceptionHandling.Instance.OnError(Resources.UnableToSaveNote(ex.Message), ex);
            }
		}

        /// <summary>
        /// Normalizes the note to the NoteInfo.MAX_NOTE_LEN limit that MakeBody also enforces: null
        /// becomes empty, longer text is truncated and written back to the note.
        /// </summary>
        private void SetCurrentNote(string title, string subTitle, bool writable, NoteInfo note)
        {
            // Titles come from the caller, so OnNewContext can relabel the dialog for the incoming
            // task.
            TitleText    = title;
            SubTitleText = subTitle;

            string newNote = note.Content;
            if (newNote == null)
                note.Content = newNote = string.Empty;

            if (newNote.Length > NoteInfo.MAX_NOTE_LEN)
                note.Content = newNote = newNote.Substring(0, NoteInfo.MAX_NOTE_LEN);

            _lastMod.Text = Resources.LastModified(note.LastModified, note.LastModifiedBy);
            // The label is hidden when LastModified is DateTime.MinValue.
            _lastMod.Visible = note.LastModified != DateTime.MinValue;
            // When the note is not writable, the body is read-only and the urgency box is
            // disabled.
            _txtNote.ReadOnly = !writable;
            _urgent.Enabled = writable;
            // Assigned last so the bindings pick up the normalized Content.
            _binding.DataSource = note;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            // unsubscribe to the event bus when we are disposed
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        [EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // Only a report that a connection can no longer be made closes the dialog, and that
            // close still passes through the save in OnFormClosing.
            if (!args.Data.CanConnect)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Either topic cancels and closes the dialog.
        /// </summary>
        [EventSubscription("event://PelvaVio/ContextClosing")]
        [EventSubscription("event://PelvaVio/QuickBooks/CloseDatabase")]
        public void OnContextClosing(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

		public void OnNewContext(INoteEditTask context)
		{
            // Context switches are ignored while the dialog is not visible.
            if (!Visible)
                return;

            try
            {
                NoteInfo fillNote = _binding.DataSource as NoteInfo;
                // Saves only a dirty note from the outgoing, enabled task, and first stamps that
                // task's subtitle into the note's Description.
                if (_context != null && _context.Enabled && fillNote != null && fillNote.IsDirty)
                {
                    fillNote.Description = _context.ContextSubTitle;
                    _context.SaveNote(fillNote);
                }
            }
            catch(System.OperationCanceledException)
            {
                // here just to let the dialog close
            }
            catch(System.Data.OperationAbortedException)
            {
                // here just to let exceptions caused by the OperationCanceledException to pass
            }
            catch(System.Threading.ThreadAbortException)
            {
                // here to unsupress threadabort exception
                throw;
            }
            catch (Exception ex)
            {
                // Errors here are reported through OnErrorAsync rather than OnError.
                ExceptionHandling.Instance.OnErrorAsync(Resources.UnableToSaveNote(ex.Message), ex);
            }
            finally
            {
                // The switch happens in finally, so the new task is adopted even when saving the
                // old note failed. A disabled task gets an empty, read-only NoteInfo.New() instead
                // of its own note.
                _context = context;
                if (_context.Enabled)
                    SetCurrentNote(_context.ContextTitle, _context.ContextSubTitle, _context.Write, _context.Note);
                else
                    SetCurrentNote(_context.ContextTitle, _context.ContextSubTitle, false, NoteInfo.New());
            }
        }

        /// <summary>
        /// Static because it runs in a constructor initializer, before the instance exists.
        /// </summary>
        private static TextBox MakeBody()
        {
            TextBox tb = new TextBox();
            tb.Name             = "_txtNote";
            tb.Multiline        = true;
            // With AcceptsReturn, Enter inserts a line break instead of pressing the dialog's
            // accept button; AcceptsTab false leaves Tab moving focus.
            tb.AcceptsReturn    = true;
            tb.AcceptsTab       = false;
            tb.ScrollBars       = ScrollBars.Vertical;
            tb.BackColor        = Color.FromArgb(255, 255, 204);
            tb.WordWrap         = true;
            // MaxLength limits only typed input, and Text set in code can exceed it, which is why
            // SetCurrentNote truncates before binding.
            tb.MaxLength        = NoteInfo.MAX_NOTE_LEN;
            tb.KeyDown         += new KeyEventHandler(note_KeyDown);
            return tb;
        }

        private static void note_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox txt = sender as TextBox;
            // Ctrl+A selects all text, and SuppressKeyPress stops the keystroke from being
            // processed further by the control.
            if (txt!=null && e.Control && e.KeyCode==Keys.A)
            {
                txt.SelectAll();
                e.SuppressKeyPress = true;
            }
        }
 
		public bool IsUrgent
		{
			// The getter reads the current task's note. The setter, driven by the Urgent binding,
			// only restyles: dark red text and the urgent header image when true, black text and
			// the normal image when false.
			get { return _context.Note.Urgent; }
			set 
            {
				DialogBody.ForeColor = (value) ? Color.DarkRed : Color.Black;
				HeaderImage = (value) ? ClientArtwork.note_urgent_48 : ClientArtwork.note_normal_full_48;
			}
		}

		/// <summary>
		/// Disposing components also disposes the BindingSource that was added to it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            //
            // DialogBody
            //
            this.DialogBody.Size = new System.Drawing.Size(677, 380);
            //
            // NoteEditDlg
            //
            this.ClientSize = new System.Drawing.Size(677, 480);
            this.Name = "NoteEditDlg";
            this.Text = "Note - BelnoRen";
            this.ResumeLayout(false);

		}
		#endregion
    }
}
