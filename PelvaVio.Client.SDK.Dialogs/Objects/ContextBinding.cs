using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.SDK.Dialogs.Objects
{
    /// <summary>
    /// The choices of the link-company dialog: the vault location and the name of the company's
    /// folder in it.
    /// </summary>
    public class ContextBinding : ObjectBinding
    {
        private readonly string _name;

        public ContextBinding(string name)
        {
            _name = name;
        }

        /// <summary>
        /// The folder name must be non-empty, usable as a file name and at most 255 characters.
        /// </summary>
        [FileSystemCompatibleName]
        [RequiredValue]
        [MaxLengthValue(255)]
        public string Name
        {
            // Until Set is called, the value passed to the constructor is returned as the default.
            get { return Get<string>("Name", _name); }
            set { Set<string>("Name", value); }
        }

        /// <summary>
        /// The vault location the folder is created in; one must be chosen.
        /// </summary>
        [RequiredValue]
        public string Location
        {
            get { return Get<string>("Location", null); }
            set { Set<string>("Location", value); }
        }
    }
}
