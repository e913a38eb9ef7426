/*
 * Builds one documents-list row: the item text is the name, and sub-items show the formatted size
 * and creation time. Its image comes from an ImageList shared by all rows and keyed by the
 * upper-case extension, so each extension's icon is added only once. A document waiting to resume
 * an upload gets the "uploading" icon, gray text and an incomplete-upload tooltip instead.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;
using PelvaVio.Core.Utils;
using PelvaVio.Core.Log;
using IDocumentState = Interop.PelvaVio.Client.SDK.DocumentState;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Documents
{
    /// <summary>
    /// Defines a <see cref="ListViewItem"/> that represents a document in the <see cref="DocumentsPanel"/>.
    /// </summary>
    internal class DocumentListItem : ListViewItem
    {
        public static readonly ILog Logger = LogManager.GetLogger();

        private readonly IContextDocument _document;

        public DocumentListItem( ImageList images, IContextDocument doc )
            : base( doc.Name )
        {
            string descr = String.Format( "{0}{1}{2}", doc.Name, Environment.NewLine, doc.Description );
            // For example, "Report.pdf" gives "PDF", which serves as both the image key and the
            // extension looked up below. A name with no extension gives an empty key.
            string type  = Path.GetExtension( doc.Name ).TrimStart( new[] { '.' } ).ToUpper();
            string name  = type;

            Icon icon = null;

            if( doc.DocumentState == IDocumentState.PendingResume )
            {
                name = "uploading";

                if( !images.Images.ContainsKey( name ) )
                {
                    images.Images.Add( name, ClientArtwork.ico_uploading );
                }

                descr = Resources.DocumentUploadIncomplete;

                // With this set, the gray colour also applies to the size and date sub-items.
                UseItemStyleForSubItems = true;
                ForeColor               = Color.Gray;
            }
            else if( !images.Images.ContainsKey( name ) )
            {
                try
                {
                    // A failed lookup is logged and falls back to WinLogo, so every extension key
                    // ends up with an image.
                    icon = Utilities.Win32.GetFileTypeIcon( "." + name, true );
                }
                catch( Exception ex )
                {
                    Logger.Error( ex );
                }

                if( icon == null ) icon = SystemIcons.WinLogo;

                // This resets the shared list's transparent colour each time a new icon is added.
                images.TransparentColor = Color.Black;
                images.Images.Add( name, icon );
            }

            _document         = doc;
            // The key may have been added by this item or by an earlier one.
            ImageIndex        = images.Images.IndexOfKey( name );
            ToolTipText       = descr;

            SubItems.Add( String.Format( "{0}", new DiskSpace( _document.Size ) ) );
            SubItems.Add( _document.CreatedOn.ToString( "g" ) );
        }

        // Dummy item to make cut-n-paste into documents list happy.
        public DocumentListItem()
            : base( String.Empty )
        {
            // The two empty sub-items match the size and date columns of real rows.
            SubItems.Add( String.Empty );
            SubItems.Add( String.Empty );
        }

        /// <summary>
        /// Gets the context of the <see cref="IContextDocument"/> that this represents.
        /// </summary>
        public IContextDocument Document
        {
            get
            {
                return _document;
            }
        }

        /// <summary>
        /// Nicely display the object.
        /// </summary>
        public override string ToString()
        {
            return Document.Name;
        }
    }
}
