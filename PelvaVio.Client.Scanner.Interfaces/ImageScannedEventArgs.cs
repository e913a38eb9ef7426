/*
 * Defines serializable event data that carries one scanned image, fixed at construction, to an
 * image callback.
 */
using System;

namespace PelvaVio.Client.Scanner.Interfaces
{
    [Serializable]
    public sealed class ImageScannedEventArgs : EventArgs
    {
        public readonly IScannedImage Image;
        
        public ImageScannedEventArgs(IScannedImage image)
        {
            Image = image;
        }
    }
}
