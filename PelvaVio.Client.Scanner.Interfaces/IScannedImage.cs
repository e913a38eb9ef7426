/*
 * Defines a scanned page that can be saved to a file in a chosen format and then disposed.
 */
using System;
using System.Drawing.Imaging;

namespace PelvaVio.Client.Scanner.Interfaces
{
    public interface IScannedImage : IDisposable
    {
        void SaveTo(string file, ImageFormat format);
    }
}
