/*
 * Keeps a list of images on disk rather than in memory. An image added through Add or the indexer
 * is saved to a managed temp file in the current format, and the caller's image is disposed. Every
 * read loads a fresh Image from that file. Rotate reads an entry, rotates it and writes it back
 * through the indexer. Replacing or removing an entry disposes its old temp file. SavePdfTo writes
 * all entries into one PDF while reporting progress, and Clear and Dispose release every temp
 * file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using sharpPDF;
using BelnoRen.Client;
using PelvaVio.Client.PdfLibrary;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Scanner.UI.Implementation
{
	[ServiceImplementation( ServiceLocation.OutOfProcess, ServiceConfiguration.SingleInstance, typeof( IImageCollection ) )]
	internal class ImageCollection : IImageCollection
	{
		#region Instance Fields
		private IManagedTempFileService	FileMan;
		private readonly IStatusProvider Events;
		private readonly List< IManagedTempFile > _items;
		/// <summary>
		/// Sets both the encoding and the extension of temp files written from now on; entries
		/// already stored keep the format they were saved in.
		/// </summary>
		private ImageFormat				_imageFormat;

		#endregion

		public ImageCollection()
		{
			FileMan = ServiceManager.Instance.Get< IManagedTempFileService >();
			Events = ServiceManager.Instance.Get< IStatusFactory >().Make( this );

			_items			= new List< IManagedTempFile >();
			_imageFormat	= ImageFormat.Tiff;
		}

		public ImageCollection( IEnumerable< Image > items )
			: this()
		{
			foreach( var item in items )
			{
				Add( item );
			}
		}

		/// <summary>
		/// The getter returns a new Image on each call, which the caller must dispose. The setter
		/// disposes the old temp file, then saves the new image and disposes it.
		/// </summary>
		public Image this[ int index ]
		{
			get
			{
				return GetImage( _items[ index ] );
			}

			set
			{
				_items[ index ].Dispose();
				_items[ index ] = GetFile( value, true );
			}
		}

		public ImageFormat ImageFormat
		{
			get
			{
				return _imageFormat;
			}

			set
			{
				_imageFormat = value;
			}
		}

		public IStatusEvents Status
		{
			get
			{
				return Events;
			}
		}

		public void Add( Image item )
		{
			_items.Add( GetFile( item, true ) );
		}

		public void Add( IManagedTempFile file )
		{
			_items.Add( file );
		}

		public void Clear()
		{
			while ( _items.Count > 0 )
			{
				// Removing at index 0 repeatedly disposes every temp file until the list is empty.
				RemoveAt( 0 );
			}
		}

		public void CopyTo( Image[] array, int arrayIndex )
		{
			var images = new List< Image >();
			// Each enumerated image is a fresh copy loaded from disk, so the array receives images
			// the caller must dispose.
			foreach ( var image in this )
			{
				images.Add( image );
			}

			images.CopyTo( array, arrayIndex );
		}
		
		public int Count
		{
			get
			{
				return _items.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public void RemoveAt( int index )
		{
			_items[ index ].Dispose();
			_items.RemoveAt( index );
		}

		public void Rotate( int index, int angle )
		{
			if ( angle == 0 )
			{
				return;
			}

			Image image = this[ index ];

			// -(360 - 90) is -270, so 90 and -270 map to a quarter turn. Any other nonzero angle,
			// such as 45 or 360, throws.
			if ( ( angle == 90 ) || ( angle == -( 360 - 90 ) ) )
			{
				image.RotateFlip( RotateFlipType.Rotate90FlipNone );
			}
			else if ( ( angle == 180 ) || ( angle == -180 ) )
			{
				image.RotateFlip( RotateFlipType.Rotate180FlipNone );
			}
			else if ( ( angle == 270 ) || ( angle == -90 ) )
			{
				image.RotateFlip( RotateFlipType.Rotate270FlipNone );
			}
			else
			{
				throw new InvalidRotationAngleException( angle );
			}

			// Writing back stores the rotated image as a new temp file and disposes it.
			this[ index ] = image;
		}

		public void SavePdfTo( string title, string author, Stream outputFile )
		{
			// The extra step stands for the final save. With 3 images, progress goes 1/4, 1/4,
			// 2/4, 3/4, then the saving message.
			var total = Count + 1;

			Events.SetStatusMessage(	Resources.CreatingPDF( 1, total ) );
			Events.SetProgress( 1, total );

			var pdfDoc = new pdfDocument( title, author );

			for ( int i = 0; i < Count; i++ )
			{
				// Each loaded copy is disposed once it has been added to its page.
				using ( Image image = this[ i ] )
				{
					pdfPage pdfPage = pdfDoc.addPage( image.Height, image.Width );

					pdfPage.addImage( image, 0, 0 );
				}

				Events.SetProgress( i + 1, total );
				Events.SetStatusMessage( Resources.CreatingPDF( i + 1, total ) );
			}

			Events.SetStatusMessage( Resources.SavingPDF );
			pdfDoc.createPDF( outputFile );
			Events.Clear();
		}

		public void Dispose()
		{
			Clear();
		}

		public IEnumerator< Image > GetEnumerator()
		{
			foreach ( IManagedTempFile file in _items )
			{
				yield return GetImage( file );
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach ( IManagedTempFile managedTempFile in _items )
			{
				yield return GetImage( managedTempFile );
			}
		}

		public bool Remove( Image item )
		{
			throw new NotSupportedException();
		}

		public bool Contains( Image item )
		{
			throw new NotSupportedException();
		}

		private Image GetImage( IManagedTempFile tempFile )
		{
			// Stream the file into memory so we can delete the temp file
			var imageStream = new MemoryStream( File.ReadAllBytes( tempFile.Path ) );

			// The MemoryStream is not disposed because the GDI+ image needs its source stream for
			// its whole lifetime.
			return Image.FromStream( imageStream ); 
		}

		private IManagedTempFile GetFile( Image image, bool dispose )
		{
			// The extension is the format name in lower case, for example "tiff" for the default
			// format.
			IManagedTempFile file = FileMan.CreateWithExtension( _imageFormat.ToString().ToLower() );

			try
			{
				using ( Stream writerDest = file.OpenWrite() )
				{
					image.Save( writerDest, _imageFormat );
					writerDest.Flush();
				}

				return file;
			}
			catch
			{
				// A half-written file is destroyed before rethrowing. The finally block still
				// disposes the source image, so it is consumed whether or not saving succeeds.
				FileMan.Destroy( file );
				throw;
			}
			finally
			{
				if ( dispose && ( image != null ) )
				{
					image.Dispose();
				}
			}
		}
	}
}
