namespace PelvaVio.Client.Scanner.UI.Panels
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using PelvaVio.Client.BusinessObjects;
    using System.IO;
    using PelvaVio.Core.Services;
    using PelvaVio.Client.Common.UI;
    using PelvaVio.Client.Artwork;
    using Resources = PelvaVio.Client.Scanner.UI.Resources;
    
    /// <summary>
    /// A <see cref="UserControl"/> used to display basic information about a file
    /// </summary>
    public partial class InboxItemInfo : UserControl
    {
        /// <summary>
        /// Creates a new instance of <see cref="InboxItemInfo"/>
        /// </summary>
        public InboxItemInfo( IDocument document )
        {
            InitializeComponent();
            BackgroundImage = ClientArtwork.dlg_instruction;
            BackgroundImageLayout = ImageLayout.Stretch;
        }
        
        /// <summary>
        /// Populates the controls on this instance to represent the specified <see cref="IDocument"/>
        /// </summary>
        /// <param name="document">The <see cref="IDocument"/> instance to represent</param>
        public void Refresh( IDocument document )
        {
            string name;
            // Requires at least one attachment whose File is an IManagedFile.
            string filePath = ((IManagedFile)document.DocAttachments[0].File).Path;
            
            // Ensures the path ends in the document's extension, because the icon and type name
            // come from it.
            if( !filePath.EndsWith( document.FileExtension ) )
                filePath += document.FileExtension;
            _headerLabel.Text = Resources.FileInfoTitle;
            
            string type;
            Icon icon = Win32.GetFileInfo( filePath, out name, out type );
            _picture.Image = icon.ToBitmap();
            // Fits the picture box to the icon plus vertical padding. A 32px icon with 10px
            // padding top and bottom gives 72.
            _picture.Height = _picture.Padding.Vertical + _picture.Image.Height;
            _lblInfo.Text = Resources.InboxItemInfoFormat( document.Name, type );
        }
    }
}
