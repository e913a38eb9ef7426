/*
 * Defines the callback signature through which a running scan reports progress and messages.
 */
namespace PelvaVio.Client.Scanner.Interfaces
{
    public delegate void ImageScanStatusEventHandler(object sender, ImageScanStatusEventArgs args);
}
