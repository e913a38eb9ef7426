/*
 * Shows one file's details in this control: the icon for its extension, in a picture box sized to
 * fit, and a text line with its name, type, last write time and size in kilobytes.
 */
namespace PelvaVio.Client.Scanner.UI.Panels
{
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing;
    using PelvaVio.Client.Common.UI;
    using Resources = PelvaVio.Client.Scanner.UI.Resources;

    internal partial class FileDetailsInfo : UserControl
    {
        public FileDetailsInfo()
        {
            InitializeComponent();
        }
        
        public void SetFile(string fileName)
        {
            string name;
            string type;
            // Icon and type are looked up by extension only.
            Icon icon = Win32.GetFileInfo(Path.GetExtension(fileName), out name, out type);
            _picture.Image = icon.ToBitmap();
            _picture.Height = _picture.Padding.Vertical + _picture.Image.Height;

            FileInfo info = new FileInfo(fileName);
            // Length / 1024 is integer division, so a 1500-byte file shows 1 and a file under 1024
            // bytes shows 0.
            _info.Text = Resources.FileInfoFormat(info.Name, type,
                    info.LastWriteTime, info.Length / 1024);
        }
    }
}
