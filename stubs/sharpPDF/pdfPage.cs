// Stand-in for the sharpPDF library, written for this project: a page.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace sharpPDF
{
    /// <summary>
    /// Stand-in for sharpPDF's page: its size in points and the images placed on it. An image is
    /// converted to JPEG when added, so the caller may dispose it at once.
    /// </summary>
    public class pdfPage
    {
        internal class PlacedImage
        {
            public int X, Y, Width, Height, PixelWidth, PixelHeight;
            public byte[] Jpeg;
        }

        private readonly int _height;
        private readonly int _width;
        internal readonly List<PlacedImage> Images = new List<PlacedImage>();

        internal pdfPage(int height, int width)
        {
            _height = height;
            _width = width;
        }

        internal int Height { get { return _height; } }
        internal int Width { get { return _width; } }

        /// <summary>
        /// Draws the image at (x, y) from the page's lower-left corner, one point per pixel.
        /// </summary>
        public void addImage(Image image, int x, int y)
        {
            PlacedImage placed = new PlacedImage { X = x, Y = y, Width = image.Width, Height = image.Height, PixelWidth = image.Width, PixelHeight = image.Height };
            // drawn onto a plain RGB bitmap first: bilevel and indexed pictures have no JPEG form
            using (Bitmap rgb = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(rgb))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    rgb.Save(ms, ImageFormat.Jpeg);
                    placed.Jpeg = ms.ToArray();
                }
            }
            Images.Add(placed);
        }
    }
}
