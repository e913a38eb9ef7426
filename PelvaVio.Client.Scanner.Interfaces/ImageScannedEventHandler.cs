/*
 * Defines the callback signature through which each scanned image is delivered.
 */
namespace PelvaVio.Client.Scanner.Interfaces
{
    public delegate void ImageScannedEventHandler(object sender, ImageScannedEventArgs args);
}
