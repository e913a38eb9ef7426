using System;

namespace PelvaVio.Client.SDK.Dialogs.Events
{
    /// <summary>
    /// Image rotation event arguments: the page (1-based, as the preview counts) and the angle.
    /// </summary>
    public class ImageRotateEventArgs : EventArgs
    {
        public readonly int ImageIndex;
        public readonly int RotateAngle;

        public ImageRotateEventArgs(int imageIndex, int angle)
        {
            ImageIndex = imageIndex;
            RotateAngle = angle;
        }
    }

    /// <summary>
    /// Asks whether a rotation is allowed; the handler sets <see cref="Allowed"/>.
    /// </summary>
    public class AllowImageRotateEventArgs : ImageRotateEventArgs
    {
        public bool Allowed;

        public AllowImageRotateEventArgs(int imageIndex, int angle)
            : base(imageIndex, angle)
        {
        }
    }
}
