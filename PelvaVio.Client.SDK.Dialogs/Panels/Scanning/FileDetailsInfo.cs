/*
 * Shows one file's icon above a short text summary of its name, type, last write time and size.
 * SetFile fills both parts, and the picture box docked at the top is resized to fit its icon while
 * the label fills the space below.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.SDK.Dialogs.Utilities;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
  internal class FileDetailsInfo : UserControl
  {
    public FileDetailsInfo()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Each call replaces the earlier icon and text. The file must exist, because reading its
    /// length fails otherwise.
    /// </summary>
    public void SetFile(string fileName)
    {
      string fileType;
      string desc;
      // Icon and type come from the extension alone. FileInfo below reads the actual file.
      var ico = Utilities.Win32.GetFileInfo(Path.GetExtension(fileName), out desc, out fileType);

      _picture.Image = ico.ToBitmap();
      // Fits the picture to the icon plus vertical padding. A 32-pixel icon gives 52.
      _picture.Height = _picture.Padding.Vertical + _picture.Image.Height;

      var fi = new FileInfo(fileName);
      // Size is whole KiB rounded down: 1500 bytes shows 1, and anything under 1024 shows 0.
      _info.Text = Resources.FileInfoFormat(fi.Name, fileType, 
        fi.LastWriteTime, fi.Length / 1024);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      
      base.Dispose(disposing);
    }

    /// <summary>
    /// The picture is added after the label so that its top docking is laid out first, and the
    /// label then fills what remains.
    /// </summary>
    private void InitializeComponent()
    {
      this._info = new System.Windows.Forms.Label();
      this._picture = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this._picture)).BeginInit();
      this.SuspendLayout();
      // 
      // _info
      // 
      this._info.BackColor = System.Drawing.Color.Transparent;
      this._info.Dock = System.Windows.Forms.DockStyle.Fill;
      this._info.Location = new System.Drawing.Point(0, 77);
      this._info.Name = "_info";
      this._info.Size = new System.Drawing.Size(349, 243);
      this._info.TabIndex = 0;
      // 
      // _picture
      // 
      this._picture.BackColor = System.Drawing.Color.Transparent;
      this._picture.Dock = System.Windows.Forms.DockStyle.Top;
      this._picture.Location = new System.Drawing.Point(0, 0);
      this._picture.Name = "_picture";
      this._picture.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
      this._picture.Size = new System.Drawing.Size(349, 77);
      this._picture.TabIndex = 1;
      this._picture.TabStop = false;
      // 
      // FileDetailsInfo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this._info);
      this.Controls.Add(this._picture);
      this.Name = "FileDetailsInfo";
      this.Size = new System.Drawing.Size(349, 320);
      ((System.ComponentModel.ISupportInitialize)(this._picture)).EndInit();
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label _info;
    private System.Windows.Forms.PictureBox _picture;
  }
}
