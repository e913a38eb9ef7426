/*
 * Keeps an ordered list of images as temporary files encoded in the current ImageFormat (Tiff by
 * default) instead of holding Image objects in memory. Each read decodes a new Image from the file
 * bytes, so callers own and must dispose what they get back. Adding or replacing an image encodes
 * it into a fresh temp file and disposes the image passed in. Removing, clearing or disposing the
 * collection disposes the backing temp files. Rotate and SavePdfTo both work through this read,
 * then write back, cycle.
 */
using System;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.Dialogs.IO;
using BelnoRen.Client;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using sharpPDF;
using System.Drawing.Printing;

namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    /// An ordered collection of images.
    /// </summary>
    internal class ImageCollection : ICollection<Image>, IDisposable
    {
        /// <summary>
        /// New collections encode as Tiff until ImageFormat is changed.
        /// </summary>
        public ImageCollection()
        {
            _items = new List<TempFile>();
            _imageFormat = ImageFormat.Tiff;
        }

        /// <summary>
        /// Add disposes each source image after encoding it, so the passed images are unusable
        /// afterwards.
        /// </summary>
        public ImageCollection(IEnumerable<Image> items)
            : this()
        {
            foreach (Image item in items)
            {
                Add(item);
            }
        }

        private readonly List<TempFile> _items;
        private ImageFormat _imageFormat;

        /// <summary>
        /// The getter returns a newly decoded copy, so changes to it are kept only if it is
        /// assigned back, as Rotate does.
        /// </summary>
        public Image this[int index]
        {
            get { return GetImage(_items[index]); }
            set
            {
                // The setter disposes the old file, then stores the new value encoded and disposes
                // that value.
                _items[index].Dispose();
                _items[index] = GetFile(value, true);
            }
        }

        /// <summary>
        /// A change affects only images added or replaced later; earlier files keep their encoding,
        /// which Image.FromStream still reads because it detects the format from the bytes.
        /// </summary>
        public ImageFormat ImageFormat
        {
            get { return _imageFormat; }
            set { _imageFormat = value; }
        }

        #region ICollection<Image> Members

        public void Add(Image item)
        {
            _items.Add(GetFile(item, true));
        }

        /// <summary>
        /// Takes ownership of an already written file without re-encoding it; the caller's
        /// reference is nulled so it cannot dispose the file.
        /// </summary>
        public void Add(ref TempFile file)
        {
            _items.Add(file);
            file = null;
        }

        public void Clear()
        {
            // Removing from the front through RemoveAt disposes each file as it goes.
            while (_items.Count > 0)
            {
                RemoveAt(0);
            }
        }

        public void CopyTo(Image[] array, int arrayIndex)
        {
            // Every image is decoded into a new object, and the caller then owns those in the
            // array.
            List<Image> l = new List<Image>(Count);
            foreach (Image image in this)
            {
                l.Add(image);
            }
            l.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void RemoveAt(int index)
        {
            _items[index].Dispose();
            _items.RemoveAt(index);
        }

        /// <summary>
        /// Rotates the image at the specified index.
        /// The angle to rotate must be a multiple of <c>90 degrees</c>.
        /// </summary>
        /// <param name="index">The index of the image to rotate.</param>
        /// <param name="angle">The angle to rotate the image, in degrees.</param>
        public void Rotate(int index, int angle)
        {
            // A zero angle returns early, skipping the decode and re-encode.
            if (angle == 0)
            {
                return;
            }

            Image image = this[index];
            // Only these six angles are accepted; 360 or 45 reaches the throw.
            if (angle == 90 || angle == -270)
            {
                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            else if (angle == 180 || angle == -180)
            {
                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            else if (angle == 270 || angle == -90)
            {
                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            else
            {
                throw new InvalidRotationAngleException(angle);
            }
            // Writing back re-encodes the rotated image and disposes it.
            this[index] = image;
        }

        public void SavePdfTo(string title, string author, Stream outputFile, IProgressMonitor events)
        {
            // One extra step is counted for the final save: with 3 images total is 4, so after the
            // first image progress is 1 * 100 / 4 = 25.
            int total = Count + 1;
            events.SetProgress(0, Resources.CreatingPDF(1, total));
            // create the pdfDocument
            pdfDocument pdf = new pdfDocument(title, author);
            for (int i = 0; i < Count; i++)
            {
                // Each decoded image is disposed as soon as its page has been added.
                using (Image image = this[i])
                {
                    // add the images to the PDF
                    pdfPage page = pdf.addPage(image.Height, image.Width);
                    page.addImage(image, 0, 0);
                }
                events.SetProgress((i + 1) * 100 / total, Resources.CreatingPDF(i + 1, total));
            }
            events.SetProgress(100, Resources.SavingPDF);
            pdf.createPDF(outputFile);
        }

        #region IDisposable Members

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        #endregion

        #endregion

        #region IEnumerable<Image> Members

        /// <summary>
        /// Decoding happens lazily per item; each yielded image is new and must be disposed by the
        /// caller.
        /// </summary>
        public IEnumerator<Image> GetEnumerator()
        {
            foreach (TempFile file in _items)
            {
                yield return GetImage(file);
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Images are stored as files with no identity, so removal is by index through RemoveAt
        /// only.
        /// </summary>
        public bool Remove(Image item)
        {
            throw new NotSupportedException();
        }

        public bool Contains(Image item)
        {
            throw new NotSupportedException();
        }

        private static Image GetImage(TempFile tempFile)
        {
            // The stream is left open because Image.FromStream needs it for the image's lifetime.
            MemoryStream ms = new MemoryStream(tempFile.ReadAllBytes());
            return Image.FromStream(ms);
        }

        private TempFile GetFile(Image image, bool dispose)
        {
            // The extension is the lowercased format name, such as "tiff".
            TempFile file = TempFile.FromExtension(_imageFormat.ToString().ToLower());
            try
            {
                using (Stream stream = file.Open())
                {
                    image.Save(stream, _imageFormat);
                    stream.Flush();
                }

                return file;
            }
            catch
            {
                // On failure the half-written temp file is disposed before the exception is
                // rethrown.
                file.Dispose();
                throw;
            }
            finally
            {
                // dispose the provided image
                if (dispose && image != null)
                {
                    image.Dispose();
                }
            }
        }
    }
}
