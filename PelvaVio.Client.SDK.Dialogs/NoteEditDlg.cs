/*
 * Shows the first note of a context note list for editing. The constructor copies that note's
 * urgency and text into the dialog's own properties, and a BindingSource links those properties to
 * the text box and check box. OnOK writes the values back, editing the existing note or adding a
 * new one when the list has none. InitializeComponent must run before the note is loaded, because
 * the loading code uses the label, text box and check box that it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.SDK.Dialogs.Bases;

namespace PelvaVio.Client.SDK.Dialogs
{
    public class NoteEditDlg : DialogBox
    {
        public const int MaxNoteLen = 4096;

        private readonly IContextNoteList _notes;
        private          Container        _components;
        private          BindingSource    _binding;
        private          TextBox          _txtNote;
        private          CheckBox         _urgent;
        private          Label            _lastMod;
        private          bool             _isUrgent;
        private          string           _noteText;

        public NoteEditDlg( IContextNoteList notes )
            : base( DialogHeaderStyle.Default, DialogFooterStyle.Close )
        {
            _notes          = notes;
            Icon            = ClientArtwork.ico_note_16;
            HeaderImage     = ClientArtwork.note_normal_full_48;
            base.TitleText       = Resources.NoteTitle;
            SubTitleText    = _notes.AutoTitle;

            InitializeComponent();

            IContextNote note;
            // Only the note at ordinal 0 is used. With an empty list the fields keep their
            // defaults, and OK then adds a new note.
            if( _notes.Count > 0 && _notes.TryGetByOrdinal( 0, out note ) )
            {
                IsUrgent                    = note.Urgent;
                NoteText                    = note.Description;
                _lastMod.Text               = Resources.LastModified( note.ModifiedOn.ToString( "d" ) );
                // The last-modified label stays hidden for a note with no description.
                _lastMod.Visible            = !String.IsNullOrEmpty( note.Description );
                // A note that can't be edited leaves the text read-only and the urgent box
                // disabled.
                _txtNote.ReadOnly           = !note.CanEdit;
                _urgent .Enabled            =  note.CanEdit;
            }
        }

        protected override void OnOK(out bool cancel)
        {
            IContextNote note;
            if (_notes.Count > 0 && _notes.TryGetByOrdinal(0, out note))
            {
                // NoteName is always the list's AutoTitle, so the user never chooses the title.
                note.Edit( IsUrgent, NoteName, NoteText );
            }
            else
            {
                _notes.AddNote( IsUrgent, NoteName, NoteText );
            }

            // The dialog never vetoes closing on OK.
            cancel = false;
        }

        protected override void Dispose( bool disposing )
        {
            // _components owns the BindingSource created in InitializeComponent, so disposing it
            // also tears down the bindings.
            _components.Dispose();

            base.Dispose( disposing );
        }

        /// <summary>
        /// The binding source points at the dialog itself, so the text box and check box read and
        /// write NoteText and IsUrgent. The 380-pixel body inside a 480-pixel client area leaves
        /// room for the button panel, which holds the urgent box and the date label.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            _components = new Container();
            _binding    = new BindingSource( _components );

            //
            //  txtNote
            //
            _txtNote                = new TextBox();
            _txtNote.Name           = "_txtNote";
            _txtNote.Dock           = DockStyle.Fill;
            _txtNote.Multiline      = true;
            _txtNote.AcceptsReturn  = true;
            _txtNote.AcceptsTab     = false;
            _txtNote.ScrollBars     = ScrollBars.Vertical;
            _txtNote.BackColor      = Color.FromArgb( 255, 255, 204 ); // Yellow sticky
            _txtNote.WordWrap       = true;
            _txtNote.MaxLength      = MaxNoteLen;
            _txtNote.KeyDown       += NoteKeyDown;

            DialogBody.Padding      = new Padding( 0                  );
            DialogBody.Controls.Add( _txtNote                         );

            //
            //  chkUrgent
            //
            _urgent                 = new CheckBox();
            _urgent.Name            = "_urgent";
            _urgent.Text            = Resources.MarkUrgent;
            _urgent.AutoSize        = true;
            _urgent.Location        = new Point( 10, 4 );
            _urgent.BackColor       = Color.Transparent;

            DialogButtonPanel.Controls.Add( _urgent                   );

            _urgent.TabIndex         = 0;

            //  After OK/Cancel add.
            CancelButton.TabIndex    = 1;

            //
            //  lblLastMod
            //
            _lastMod                 = new Label();
            _lastMod.Name            = "_lastMod";
            _lastMod.Text            = String.Empty;
            _lastMod.AutoSize        = true;
            _lastMod.Location        = new Point( 10, 24 );
            _lastMod.BackColor       = Color.Transparent;
            _lastMod.ForeColor       = Color.Gray;

            DialogButtonPanel.Controls.Add( _lastMod                  );

            //
            //  Binding support...
            //
            _binding.DataSource          = this;

            _txtNote.DataBindings.Add(  "Text"   , _binding, "NoteText", true );
            _urgent .DataBindings.Add( "Checked" , _binding, "IsUrgent", true );

            DialogBody.Size = new Size( 677, 380 );
            ClientSize      = new Size( 677, 480 );

            ResumeLayout( false );
        }

        /// <summary>
        /// Adds Ctrl+A select-all to the note box. SuppressKeyPress stops the key from also
        /// reaching the control.
        /// </summary>
        private static void NoteKeyDown( object sender, KeyEventArgs e )
        {
            if( sender is TextBox && e.Control && e.KeyCode == Keys.A )
            {
                ((TextBox)sender).SelectAll();
                e.SuppressKeyPress = true;
            }
        }

        // Public properties that can be bound or accessed by the object that displays this form.
        public String NoteName
        {
            get { return _notes.AutoTitle; }
        }

        public String NoteText
        {
            get { return _noteText; }
            set { ChangeProperty( ref _noteText, value, "NoteText" ); }
        }

        public bool IsUrgent
        {
            get { return _isUrgent; }
            set
            { 
                ChangeProperty( ref _isUrgent, value, "IsUrgent" );

                // This runs on every set, including sets from the binding, so toggling the box
                // recolours the text and swaps the header image straight away.
                DialogBody.ForeColor = value ? Color.DarkRed : Color.Black;
                HeaderImage          = value ? ClientArtwork.note_urgent_48 : ClientArtwork.note_normal_full_48;
            }
        }

        protected override string SpecificHelpTopic
        {
            get { return Resources.NoteEditDlgHelpTopic; }
        }
    }
}
