/*
 * Delegate types for the scanner UI's events, each receiving the sender and its own event-args
 * type; only the scan-complete handler is internal to this assembly.
 */
namespace PelvaVio.Client.Scanner.UI.Events
{
    public delegate void ScanNowEventHandler(object sender, ScanNowEventArgs args);
    public delegate void AllowImageRotateEventHandler(object sender, AllowImageRotateEventArgs args);
    public delegate void ImageRotateEventHandler(object sender, ImageRotateEventArgs args);
    public delegate void UploadFileEventHandler(object sender, UploadFileEventArgs args);
    public delegate void UploadFilesEventHandler(object sender, UploadFilesEventArgs args);
    /// <summary>
    /// Internal, unlike the other handlers, so code outside this assembly cannot subscribe with
    /// this delegate type.
    /// </summary>
    internal delegate void ScanCompleteEventHandler(object sender, ScanCompleteEventArgs args);
}
