/*
 * Handler signatures for the scan, rotation and upload events. Each takes the sender and the
 * matching event-argument type, and the allow-rotation handler answers through its arguments.
 */
namespace PelvaVio.Client.SDK.Dialogs.Events
{
    public delegate void ScanNowEventHandler(object sender, ScanNowEventArgs args);
    public delegate void AllowImageRotateEventHandler(object sender, AllowImageRotateEventArgs args);
    public delegate void ImageRotateEventHandler(object sender, ImageRotateEventArgs args);
    public delegate void UploadFileEventHandler(object sender, UploadFileEventArgs args);
    public delegate void UploadFilesEventHandler(object sender, UploadFilesEventArgs args);
}
