using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core.Utils;
using PelvaVio.Resources;

namespace PelvaVio.Client.DocManager.UI.Controls
{
	/// <summary>
	/// Summary description for DocInfoListItem.
	/// </summary>
	internal class DocInfoListItem : ListViewItem
	{
		private readonly DocInfoInfo _document;
		/// <summary>
		/// Create a new DocInfoListItem
		/// </summary>
		/// <param name="doc">The Document</param>
		public DocInfoListItem(ImageList images, DocInfoInfo doc) : base(doc.Name)
		{
			// The tooltip is the name and description on separate lines, unless the upload is
			// incomplete.
			string tooltip = string.Format("{0}{1}{2}", doc.Name, Environment.NewLine, doc.Description);

			string ext = doc.FileExtensionNoDot.ToUpper();
			string name = ext;
			Icon ico = null;
			// Incomplete documents share one "uploading" image key and are greyed; the icon is
			// added to the shared list only once.
			if (!doc.HasCompleted)
			{
				// this value implies a document that is either in process of being uploaded, or one that
				// did not properly upload.
				name = "uploading";
				if (!images.Images.ContainsKey(name))
					images.Images.Add(name, PelvaVio.Resources.Artwork.ico_uploading);
				tooltip = Resources.DocumentUploadIncomplete;
				UseItemStyleForSubItems = true;
				ForeColor = Color.Gray;
			}
			else if (!images.Images.ContainsKey(name))
			{
				try
				{
					// must wrap, as this can throw an exception
					ico = Win32.GetFileTypeIcon("." + name, true);
				}
				catch{}
				// Falls back to the generic Windows logo when no shell icon is found or the lookup
				// throws.
				if (ico == null)
					ico = SystemIcons.WinLogo;
				images.TransparentColor = Color.Black;
				images.Images.Add(name, ico);
			}

			_document = doc;
			ImageIndex = images.Images.IndexOfKey(name);
			ToolTipText = tooltip;

            // Size column, then creation time in the short general format.
            SubItems.Add(String.Format("{0}", new DiskSpace(_document.OriginalLength)));
            SubItems.Add(_document.CreatedOn.ToString("g"));
		}

		/// <summary>
		/// The document associated with this item.
		/// </summary>
		public DocInfoInfo Document
		{
			get { return _document; }
		}

		/// <summary>
		/// Returns the human readable string for this item.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Document.Name;
		}
	}
}
