// Stand-in for the sharpPDF library, written for this project: the document and its PDF 1.4 writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace sharpPDF
{
    /// <summary>
    /// Stand-in for sharpPDF's document: a title, an author and a list of pages; createPDF writes a
    /// PDF 1.4 file (catalog, page tree, one content stream and JPEG image objects per page, the info
    /// dictionary and the cross-reference table).
    /// </summary>
    public class pdfDocument
    {
        private readonly string _title;
        private readonly string _author;
        private readonly List<pdfPage> _pages = new List<pdfPage>();

        public pdfDocument(string title, string author)
        {
            _title = title;
            _author = author;
        }

        /// <summary>Adds a page of the given size in points (1/72 inch) and returns it.</summary>
        public pdfPage addPage(int height, int width)
        {
            pdfPage page = new pdfPage(height, width);
            _pages.Add(page);
            return page;
        }

        /// <summary>Writes the document as PDF into outStream (left open).</summary>
        public void createPDF(Stream outStream)
        {
            PdfWriter w = new PdfWriter(outStream);
            w.Raw("%PDF-1.4\n%\xE2\xE3\xCF\xD3\n");

            // object numbers: 1 catalog, 2 page tree, 3 info, then per page: page, content, images
            int next = 4;
            List<int> pageIds = new List<int>();
            foreach (pdfPage page in _pages)
            {
                pageIds.Add(next);
                next += 2 + page.Images.Count;
            }

            w.BeginObject(1);
            w.Raw("<< /Type /Catalog /Pages 2 0 R >>\n");
            w.EndObject();

            StringBuilder kids = new StringBuilder();
            foreach (int id in pageIds)
                kids.AppendFormat("{0} 0 R ", id);
            w.BeginObject(2);
            w.Raw(string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>\n", kids.ToString().TrimEnd(), _pages.Count));
            w.EndObject();

            w.BeginObject(3);
            w.Raw(string.Format("<< /Title {0} /Author {1} /Producer (sharpPDF) /CreationDate (D:{2}) >>\n",
                PdfString(_title), PdfString(_author), DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
            w.EndObject();

            for (int p = 0; p < _pages.Count; p++)
            {
                pdfPage page = _pages[p];
                int pageId = pageIds[p];
                int contentId = pageId + 1;

                StringBuilder xobjects = new StringBuilder();
                StringBuilder content = new StringBuilder();
                for (int i = 0; i < page.Images.Count; i++)
                {
                    pdfPage.PlacedImage img = page.Images[i];
                    xobjects.AppendFormat("/Im{0} {1} 0 R ", i, contentId + 1 + i);
                    content.AppendFormat(CultureInfo.InvariantCulture, "q {0} 0 0 {1} {2} {3} cm /Im{4} Do Q\n",
                        img.Width, img.Height, img.X, img.Y, i);
                }

                w.BeginObject(pageId);
                w.Raw(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /ProcSet [/PDF /ImageC] /XObject << {2}>> >> /Contents {3} 0 R >>\n",
                    page.Width, page.Height, xobjects, contentId));
                w.EndObject();

                byte[] contentBytes = Encoding.ASCII.GetBytes(content.ToString());
                w.BeginObject(contentId);
                w.Raw(string.Format("<< /Length {0} >>\nstream\n", contentBytes.Length));
                w.Bytes(contentBytes);
                w.Raw("\nendstream\n");
                w.EndObject();

                for (int i = 0; i < page.Images.Count; i++)
                {
                    pdfPage.PlacedImage img = page.Images[i];
                    w.BeginObject(contentId + 1 + i);
                    w.Raw(string.Format("<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {2} >>\nstream\n",
                        img.PixelWidth, img.PixelHeight, img.Jpeg.Length));
                    w.Bytes(img.Jpeg);
                    w.Raw("\nendstream\n");
                    w.EndObject();
                }
            }

            w.Finish(next - 1, 1, 3);
        }

        private static string PdfString(string text)
        {
            StringBuilder sb = new StringBuilder("(");
            foreach (char c in text ?? string.Empty)
            {
                if (c == '(' || c == ')' || c == '\\')
                    sb.Append('\\').Append(c);
                else if (c < 32 || c > 126)
                    sb.Append('?');
                else
                    sb.Append(c);
            }
            return sb.Append(')').ToString();
        }

        /// <summary>Writes bytes and remembers each object's offset for the cross-reference table.</summary>
        private class PdfWriter
        {
            private readonly Stream _stream;
            private readonly Dictionary<int, long> _offsets = new Dictionary<int, long>();
            private long _position;

            public PdfWriter(Stream stream)
            {
                _stream = stream;
            }

            public void Raw(string text)
            {
                Bytes(Encoding.GetEncoding("ISO-8859-1").GetBytes(text));
            }

            public void Bytes(byte[] data)
            {
                _stream.Write(data, 0, data.Length);
                _position += data.Length;
            }

            public void BeginObject(int id)
            {
                _offsets[id] = _position;
                Raw(string.Format("{0} 0 obj\n", id));
            }

            public void EndObject()
            {
                Raw("endobj\n");
            }

            public void Finish(int lastId, int rootId, int infoId)
            {
                long xref = _position;
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", lastId + 1);
                for (int id = 1; id <= lastId; id++)
                    sb.AppendFormat("{0:D10} 00000 n \n", _offsets[id]);
                sb.AppendFormat("trailer\n<< /Size {0} /Root {1} 0 R /Info {2} 0 R >>\nstartxref\n{3}\n%%EOF\n", lastId + 1, rootId, infoId, xref);
                Raw(sb.ToString());
                _stream.Flush();
            }
        }
    }
}
