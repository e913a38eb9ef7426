namespace PelvaVio.Client.Scanner.UI.Events
{
    /// <summary>
    /// Image rotation event arguments 
    /// </summary>
    public class AllowImageRotateEventArgs : ImageRotateEventArgs
    {
        /// <summary>
        /// Gets or sets a flag specifying whether to allow 
        /// this rotation or not.
        /// </summary>
        public bool Allowed;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllowImageRotateEventArgs"/> class.
        /// </summary>
        /// <param name="imageIndex">Index of the image.</param>
        /// <param name="angle">The angle.</param>
        internal AllowImageRotateEventArgs(int imageIndex, int angle)
            : base(imageIndex, angle)
        {
        }
    }
}
