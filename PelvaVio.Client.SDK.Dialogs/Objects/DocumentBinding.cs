/*
 * Holds a document's name and description for an editing form, with attributes that require the
 * name, keep it file-system compatible and at most 255 characters, and cap the description at 512.
 * The constructor values are passed to Get with each key. Set stores edits under the same key, so
 * the key strings in each get/set pair must match.
 */
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.SDK.Dialogs.Objects
{
    public class DocumentBinding : ObjectBinding
    {
        private readonly string _docName;
        private readonly string _docDesc;

        public DocumentBinding( string name, string desc )
        {
            _docName = name;
            _docDesc = desc;
        }

        [FileSystemCompatibleName]
        [RequiredValue]
        [MaxLengthValue( 255 )]
        public string Name
        {
            get { return Get<string>( "Name", _docName ); }
            set { Set<string>( "Name", value ); }
        }

        [MaxLengthValue( 512 )]
        public string Description
        {
            get { return Get<string>( "Description", _docDesc ); }
            set { Set<string>( "Description", value ); }
        }
    }
}
