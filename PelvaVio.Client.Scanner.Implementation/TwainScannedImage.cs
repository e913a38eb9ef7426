/*
 * Wraps one image of an open VSTwain session by index. SaveTo fetches that image each time and
 * writes it in the requested format to a newly created file, overwriting any existing one. Dispose
 * does nothing, so the caller owns the session's lifetime.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using PelvaVio.Client.Scanner.Interfaces;
using Vintasoft.Twain;

namespace PelvaVio.Client.Scanner.Implementation
{
    internal class TwainScannedImage : IScannedImage
    {
        private readonly VSTwain _twain;
        private readonly int _imageIndex;

        public TwainScannedImage(VSTwain twain, int imageIndex)
        {
            _twain = twain;
            _imageIndex = imageIndex;
        }

        #region IScannedImage Members

        public void SaveTo(string file, ImageFormat format)
        {
            using( var image = _twain.GetImage(_imageIndex) )
            using (var output = File.Create( file ))
            {
                image.Save(output, format);
                output.Flush();
                output.Close();
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
