using System;

namespace PelvaVio.Client.Scanner.UI.Events
{
    /// <summary>
    /// Image rotation event arguments 
    /// </summary>
    public class ImageRotateEventArgs : EventArgs
    {
        /// <summary>
        /// The image index
        /// </summary>
        public readonly int ImageIndex;

        /// <summary>
        /// The rotation angle
        /// </summary>
        public readonly int RotateAngle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageRotateEventArgs" /> class.
        /// </summary>
        /// <param name="imageIndex">Index of the image.</param>
        /// <param name="angle">The angle.</param>
        internal ImageRotateEventArgs(int imageIndex, int angle)
        {
            // Values are fixed at construction; no range check is made on the index or angle.
            ImageIndex = imageIndex;
            RotateAngle = angle;
        }
    }
}
