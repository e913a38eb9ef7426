/*
 * Holds a note's urgency flag, description and content for binding, with each property reading and
 * writing through ObjectBinding's Get and Set under its own name string.
 */
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.SDK.Dialogs.Objects
{
    public class NoteBinding : ObjectBinding
    {
        /// <summary>
        /// These readonly fields keep the constructor's values, and later sets never change them.
        /// </summary>
        private readonly bool    _urgent;
        private readonly string  _description;
        private readonly string  _content;

        public NoteBinding( bool urgent, string description, string content )
        {
            _urgent      = urgent;
            _description = description;
            _content     = content;
        }

        public bool Urgent
        {
            // Each property falls back to its constructor value until it is set.
            get { return Get<bool>( "Urgent", _urgent ); }
            set { Set<bool>( "Urgent", value ); }
        }

        [MaxLengthValue( 512 )]
        public string Description
        {
            get { return Get<string>( "Description", _description ); }
            set { Set<string>( "Description", value ); }
        }

        /// <summary>
        /// The limit comes from the note edit dialog's constant, so changing that constant changes
        /// this limit too.
        /// </summary>
        [MaxLengthValue( NoteEditDlg.MaxNoteLen )]
        public string Content
        {
            get { return Get<string>( "Content", _content ); }
            set { Set<string>( "Content", value ); }
        }
    }
}
