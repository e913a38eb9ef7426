namespace PelvaVio.Client.PdfLibrary
{
    /// <summary>
    /// Represents a rectangle in a 2D surface.
    /// </summary>
    public struct FscrtRect
    {
        /// <summary>
        /// Integer device coordinates, unlike the float values in TransformMatrix.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// Represents a transform matrix in a 2D surface.
    /// </summary>
    internal struct TransformMatrix
    {
        /// <summary>
        /// Field order is the layout the engine reads; a through d scale, rotate and skew, e and f
        /// translate, so a=1, b=0, c=0, d=1, e=10, f=20 shifts by 10 and 20.
        /// </summary>
        public float a;
        public float b;
        public float c;
        public float d;
        public float e;
        public float f;
    }
}
