/*
 * Declares an indexed, disposable collection of images filled from managed temp files, with an
 * image format setting, rotation by position, PDF export to a stream, and status events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using PelvaVio.Core.Services;
using PelvaVio.Core.Status;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace PelvaVio.Client.Scanner.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using PelvaVio.Core.Services;
    using PelvaVio.Core.Status;

    public interface IImageCollection : ICollection<Image>, IDisposable
    {
        Image this[int index]
        {
            get;
        }

        /// <summary>
        /// Adds from an IManagedTempFile rather than an Image, alongside the Image-based Add
        /// inherited from ICollection.
        /// </summary>
        void Add(IManagedTempFile tempFile);
        void RemoveAt(int index);

        ImageFormat ImageFormat { get; set; }

        /// <summary>
        /// The image is chosen by its zero-based position, like the indexer and RemoveAt.
        /// </summary>
        void Rotate(int index, int angle);
        /// <summary>
        /// The caller supplies and owns the output stream; title and author are passed for the
        /// written document.
        /// </summary>
        void SavePdfTo(string title, string author, Stream outputFile);

        IStatusEvents Status { get; }
    }
}
