/*
 * Shows one scanned file either as a paged image in a GdViewer control with page, zoom and rotate
 * buttons, or as file details when it can't be previewed. DisplayResults is the entry point and
 * calls SetImage. For a previewable file, SetImage copies it to a temp file with the same
 * extension, loads that copy into the viewer, and then shows either the viewer with its navigation
 * bar or the details control. SetPageControls refreshes the page label and button states after
 * each load, page change or rotation. Rotation itself is left to subscribers of OnRotateImage and
 * OnAllowRotateImage.
 */
namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;

  using AxGdViewerPro4;

  using GdViewerPro4;

  using PelvaVio.Client.Artwork;
  using PelvaVio.Client.SDK.Dialogs.Controls;
  using PelvaVio.Client.SDK.Dialogs.Events;
  using PelvaVio.Client.SDK.Dialogs.IO;
  using PelvaVio.Core.Log;

  /// <summary>
  /// Preview panel for show a single selected image.
  /// </summary>
  public class ScanPreview : UserControl
  {
    static readonly ILog Logger = LogManager.GetLogger();

    /// <summary>
    /// Holds the copy of the file the viewer is showing; SetImage replaces it and it is disposed
    /// together with the control.
    /// </summary>
    TempFile _tempfile = new TempFile();

    /// <summary>
    /// Initializes a new instance of the <see cref="ScanPreview"/> class.
    /// </summary>
    public ScanPreview()
    {
      this.InitializeComponent();
      _viewer.SilentMode = true;

      _prev.Image = ClientArtwork.btn_prev_page_16;
      _next.Image = ClientArtwork.btn_next_page_16;
      _zoomin.Image = ClientArtwork.btn_zoom_in_16;
      _zoomout.Image = ClientArtwork.btn_zoom_out_16;
      _rotateleft.Image = ClientArtwork.btn_rotate_left_16;
      _rotateright.Image = ClientArtwork.btn_rotate_right_16;

      // Both are hidden until SetImage chooses between the viewer and the details view.
      navigationPanel.Visible = false;
      _details.Visible = false;

      BackgroundImage = ClientArtwork.dlg_preview;

      _viewer.SetLicenseNumber("GDVIEWER-LICENSE-NUMBER-PLACEHOLDER");
      // Releases the viewer and the temp file once the control has been disposed.
      Disposed += this.ScanPreview_Disposed;
    }

    void ScanPreview_Disposed(object sender, EventArgs e)
    {
      // Each field is set to null after disposal, so the null checks skip it if this handler runs
      // again.
      if (_viewer != null)
      {
        _viewer.Dispose();
        _viewer = null;
      }

      if (this._tempfile != null)
      {
        this._tempfile.Dispose();
        this._tempfile = null;
      }
    }

    /// <summary>
    /// Called when [rotate image].
    /// </summary>
    public event ImageRotateEventHandler OnRotateImage;

    /// <summary>
    /// Called when [allow rotate image].
    /// </summary>
    public event AllowImageRotateEventHandler OnAllowRotateImage;

    /// <summary>
    /// Results the returned.
    /// </summary>
    /// <param name="filename">
    /// The filename.
    /// </param>
    /// <param name="preview">
    /// if set to <c>true</c> [preview].
    /// </param>
    public void DisplayResults(string filename, bool preview)
    {
      // Hides both views so nothing from the previous file stays visible while the new one loads.
      this.navigationPanel.Visible = false;
      this._details.Visible = false;
      try
      {
        this.SetImage(filename, preview);
      }
      catch (Exception ex)
      {
        Logger.Warn(ex);
        // A failed preview is retried once with preview false, which shows file details instead; a
        // failure in that retry is only logged, because preview is then false.
        if (preview)
        {
          this.DisplayResults(filename, false);
        }
      }
    }

    /// <summary>
    /// Sets the image.
    /// </summary>
    /// <param name="attachment">
    /// The attachment.
    /// </param>
    /// <param name="preview">
    /// if set to <c>true</c> [preview].
    /// </param>
    public void SetImage(string attachment, bool preview)
    {
      string extension = Path.GetExtension(attachment).TrimStart('.');

      if (preview)
      {
        // Previews only files that exist and are smaller than 100 * 1024 * 1000 = 102,400,000
        // bytes; a missing or larger file goes to the details view.
        preview = File.Exists(attachment) && new FileInfo(attachment).Length < 100 * 1024 * 1000;
      }

      if (preview)
      {
        // The extension check ignores case because of ToLower. A file with no extension gives an
        // empty string, which reaches default and turns preview off.
        switch (extension.ToLower())
        {
          case "pdf":
          case "tif":
          case "tiff":
          case "bmp":
          case "dib":
          case "rle":
          case "wbmp":
          case "ico":
          case "emf":
          case "gif":
          case "jpeg":
          case "jpg":
          case "jpe":
          case "jif":
          case "jfif":
          case "jng":
          case "jp2":
          case "j2k":
          case "psp":
          case "exr":
          case "hdr":
          case "iff":
          case "png":
          case "raw":
          case "sgi":
          case "wmf":
          case "pnm":
          case "ppm":
          case "pbm":
          case "pgm":
          case "rppm":
          case "rpgm":
          case "rpbm":
          case "ras":
          case "pcx":
          case "tga":
          case "cut":
          case "pcd":
          case "mng":
          case "dds":
          case "koa":
          case "xbm":
          case "xpm":
            break;

          default:
            preview = false;
            break;
        }
      }

      // Cleared on every path, so a previous image isn't left in the viewer when the details view
      // is shown.
      this._viewer.Clear();

      if (preview)
      {
        this._tempfile = TempFile.FromExtension(extension);
              // The viewer loads a copy rather than the attachment itself; passing true overwrites
              // any file already at the temp path.
              File.Copy(attachment, this._tempfile.TempPath,true);
              this._viewer.DisplayFromFile(this._tempfile.TempPath);

        // CurrentPage stays 0 when nothing could be loaded, and that sends the file to the details
        // view.
        preview = this._viewer.CurrentPage > 0;
      }

      // The viewer with its navigation bar and the details control are shown exclusively of each
      // other.
      this.navigationPanel.Visible = preview;
      this._viewer.Visible = preview;
      this._details.Visible = !preview;

      if (preview)
      {
        this._headerLbl.Text = Resources.PreviewTitle;
        this._viewer.ZoomMode = ViewerZoomMode.ZoomModeBestfit;
        this.SetPageControls();
      }
      else
      {
        this._headerLbl.Text = Resources.FileInfoTitle;
        this._details.SetFile(attachment);
      }
    }

    void SetPageControls()
    {
      this.pageLabel.Text = Resources.PageLabelFormat(this._viewer.CurrentPage, this._viewer.GetTotalFrame());
      // Example: on page 1 of 3, previous is disabled and next is enabled; on page 3 of 3 it is
      // the other way round.
      this._prev.Enabled = this._viewer.CurrentPage > 1;
      this._next.Enabled = this._viewer.CurrentPage < this._viewer.GetTotalFrame();
      if (this.navigationPanel.Visible)
      {
        // Each rotation direction is asked about separately. If either event has no subscriber,
        // the button takes whatever Allowed value the args start with.
        var args = new AllowImageRotateEventArgs(this._viewer.CurrentPage, -90);
        if (this.OnAllowRotateImage != null && this.OnRotateImage != null)
        {
          this.OnAllowRotateImage(this, args);
        }

        this._rotateleft.Enabled = args.Allowed;
        args = new AllowImageRotateEventArgs(this._viewer.CurrentPage, 90);
        if (this.OnAllowRotateImage != null && this.OnRotateImage != null)
        {
          this.OnAllowRotateImage(this, args);
        }

        this._rotateright.Enabled = args.Allowed;
      }
    }

    void NextPageClick(object sender, EventArgs e)
    {
      this._viewer.DisplayNextFrame();
      this.SetPageControls();
    }

    void PreviousPageClick(object sender, EventArgs e)
    {
      this._viewer.DisplayPreviousFrame();
      this.SetPageControls();
    }

    void ZoominClick(object sender, EventArgs e)
    {
      // Zoom in doubles the zoom up to a cap of 10, so 6 becomes 10 rather than 12. Zoom out
      // halves it down to a floor of 0.01.
      this._viewer.Zoom = Math.Min(10, this._viewer.Zoom * 2.0);
    }

    void ZoomoutClick(object sender, EventArgs e)
    {
      this._viewer.Zoom = Math.Max(0.01, this._viewer.Zoom * 0.5);
    }

    void RotateleftClick(object sender, EventArgs e)
    {
      var pageNumber = this._viewer.CurrentPage;

      var args = new ImageRotateEventArgs(pageNumber, -90);
      // Without a subscriber nothing happens, since the handler performs the rotation. Afterwards
      // the same page is displayed again, a display failure is only logged, and the controls are
      // refreshed.
      if (this.OnRotateImage != null)
      {
        this.OnRotateImage(this, args);
        try
        {
          this._viewer.DisplayFrame(pageNumber);
        }
        catch (Exception ex)
        {
          Logger.Warn(ex);
        }

        this.SetPageControls();
      }
    }

    void RotaterightClick(object sender, EventArgs e)
    {
      var pageNumber = this._viewer.CurrentPage;

      var args = new ImageRotateEventArgs(pageNumber, 90);
      if (this.OnRotateImage != null)
      {
        this.OnRotateImage(this, args);
        try
        {
          this._viewer.DisplayFrame(pageNumber);
        }
        catch (Exception ex)
        {
          Logger.Warn(ex);
        }

        this.SetPageControls();
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// true if managed resources should be disposed; otherwise, false.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanPreview));
      this.hspacer = new System.Windows.Forms.Label();
      this._viewer = new AxGdViewerPro4.AxGdViewer();
      this.navigationPanel = new System.Windows.Forms.Panel();
      this.pageLabel = new System.Windows.Forms.Label();
      this._next = new System.Windows.Forms.Button();
      this._rotateright = new System.Windows.Forms.Button();
      this._rotateleft = new System.Windows.Forms.Button();
      this._zoomout = new System.Windows.Forms.Button();
      this._zoomin = new System.Windows.Forms.Button();
      this._prev = new System.Windows.Forms.Button();
      this._headerLbl = new PelvaVio.Client.SDK.Dialogs.Controls.HeaderLabel();
      this._details = new FileDetailsInfo();
      ((System.ComponentModel.ISupportInitialize)(this._viewer)).BeginInit();
      this.navigationPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // hspacer
      // 
      this.hspacer.BackColor = System.Drawing.Color.Transparent;
      this.hspacer.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.hspacer.Location = new System.Drawing.Point(5, 246);
      this.hspacer.Name = "hspacer";
      this.hspacer.Size = new System.Drawing.Size(270, 5);
      this.hspacer.TabIndex = 1;
      // 
      // _viewer
      // 
      this._viewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._viewer.Enabled = true;
      this._viewer.Location = new System.Drawing.Point(8, 29);
      this._viewer.Name = "_viewer";
      this._viewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_viewer.OcxState")));
      this._viewer.Size = new System.Drawing.Size(264, 216);
      this._viewer.TabIndex = 0;
      // 
      // navigationPanel
      // 
      this.navigationPanel.BackColor = System.Drawing.Color.Transparent;
      this.navigationPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.navigationPanel.Controls.Add(this.pageLabel);
      this.navigationPanel.Controls.Add(this._next);
      this.navigationPanel.Controls.Add(this._rotateright);
      this.navigationPanel.Controls.Add(this._rotateleft);
      this.navigationPanel.Controls.Add(this._zoomout);
      this.navigationPanel.Controls.Add(this._zoomin);
      this.navigationPanel.Controls.Add(this._prev);
      this.navigationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.navigationPanel.Location = new System.Drawing.Point(5, 251);
      this.navigationPanel.Name = "navigationPanel";
      this.navigationPanel.Size = new System.Drawing.Size(270, 24);
      this.navigationPanel.TabIndex = 2;
      // 
      // pageLabel
      // 
      this.pageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.pageLabel.Location = new System.Drawing.Point(76, 0);
      this.pageLabel.Name = "pageLabel";
      this.pageLabel.Size = new System.Drawing.Size(114, 20);
      this.pageLabel.TabIndex = 3;
      this.pageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _next
      // 
      this._next.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._next.FlatAppearance.BorderSize = 0;
      this._next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._next.Location = new System.Drawing.Point(246, 0);
      this._next.Margin = new System.Windows.Forms.Padding(0);
      this._next.Name = "_next";
      this._next.Size = new System.Drawing.Size(20, 20);
      this._next.TabIndex = 6;
      this._next.UseVisualStyleBackColor = true;
      this._next.Click += new System.EventHandler(this.NextPageClick);
      // 
      // _rotateright
      // 
      this._rotateright.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._rotateright.FlatAppearance.BorderSize = 0;
      this._rotateright.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._rotateright.Location = new System.Drawing.Point(216, 0);
      this._rotateright.Margin = new System.Windows.Forms.Padding(0);
      this._rotateright.Name = "_rotateright";
      this._rotateright.Size = new System.Drawing.Size(20, 20);
      this._rotateright.TabIndex = 5;
      this._rotateright.UseVisualStyleBackColor = true;
      this._rotateright.Click += new System.EventHandler(this.RotaterightClick);
      // 
      // _rotateleft
      // 
      this._rotateleft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._rotateleft.FlatAppearance.BorderSize = 0;
      this._rotateleft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._rotateleft.Location = new System.Drawing.Point(196, 0);
      this._rotateleft.Margin = new System.Windows.Forms.Padding(0);
      this._rotateleft.Name = "_rotateleft";
      this._rotateleft.Size = new System.Drawing.Size(20, 20);
      this._rotateleft.TabIndex = 4;
      this._rotateleft.UseVisualStyleBackColor = true;
      this._rotateleft.Click += new System.EventHandler(this.RotateleftClick);
      // 
      // _zoomout
      // 
      this._zoomout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this._zoomout.FlatAppearance.BorderSize = 0;
      this._zoomout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._zoomout.Location = new System.Drawing.Point(50, 0);
      this._zoomout.Margin = new System.Windows.Forms.Padding(0);
      this._zoomout.Name = "_zoomout";
      this._zoomout.Size = new System.Drawing.Size(20, 20);
      this._zoomout.TabIndex = 2;
      this._zoomout.UseVisualStyleBackColor = true;
      this._zoomout.Click += new System.EventHandler(this.ZoomoutClick);
      // 
      // _zoomin
      // 
      this._zoomin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this._zoomin.FlatAppearance.BorderSize = 0;
      this._zoomin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._zoomin.Location = new System.Drawing.Point(30, 0);
      this._zoomin.Margin = new System.Windows.Forms.Padding(0);
      this._zoomin.Name = "_zoomin";
      this._zoomin.Size = new System.Drawing.Size(20, 20);
      this._zoomin.TabIndex = 1;
      this._zoomin.UseVisualStyleBackColor = true;
      this._zoomin.Click += new System.EventHandler(this.ZoominClick);
      // 
      // _prev
      // 
      this._prev.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)));
      this._prev.FlatAppearance.BorderSize = 0;
      this._prev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._prev.Location = new System.Drawing.Point(0, 0);
      this._prev.Margin = new System.Windows.Forms.Padding(0);
      this._prev.Name = "_prev";
      this._prev.Size = new System.Drawing.Size(20, 20);
      this._prev.TabIndex = 0;
      this._prev.UseVisualStyleBackColor = true;
      this._prev.Click += new System.EventHandler(this.PreviousPageClick);
      // 
      // _headerLbl
      // 
      this._headerLbl.BackColor = System.Drawing.Color.Transparent;
      this._headerLbl.Dock = System.Windows.Forms.DockStyle.Top;
      this._headerLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this._headerLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
      this._headerLbl.Location = new System.Drawing.Point(5, 5);
      this._headerLbl.MaximumSize = new System.Drawing.Size(99999, 24);
      this._headerLbl.MinimumSize = new System.Drawing.Size(5, 24);
      this._headerLbl.Name = "_headerLbl";
      this._headerLbl.Padding = new System.Windows.Forms.Padding(2);
      this._headerLbl.Size = new System.Drawing.Size(270, 24);
      this._headerLbl.TabIndex = 3;
      this._headerLbl.TabStop = false;
      this._headerLbl.Text = "Preview";
      this._headerLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // _details
      // 
      this._details.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._details.BackColor = System.Drawing.Color.Transparent;
      this._details.Location = new System.Drawing.Point(8, 29);
      this._details.Name = "_details";
      this._details.Size = new System.Drawing.Size(264, 217);
      this._details.TabIndex = 4;
      // 
      // ScanPreview
      // 
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.Controls.Add(this._viewer);
      this.Controls.Add(this.hspacer);
      this.Controls.Add(this.navigationPanel);
      this.Controls.Add(this._headerLbl);
      this.Controls.Add(this._details);
      this.MinimumSize = new System.Drawing.Size(200, 200);
      this.Name = "ScanPreview";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.Size = new System.Drawing.Size(280, 280);
      ((System.ComponentModel.ISupportInitialize)(this._viewer)).EndInit();
      this.navigationPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    IContainer components;
    AxGdViewer _viewer;
    Button _prev;
    Button _next;
    Panel navigationPanel;
    Label pageLabel;
    Button _zoomout;
    Button _zoomin;

    Button _rotateright;
    Button _rotateleft;
    HeaderLabel _headerLbl;
    FileDetailsInfo _details;
    Label hspacer;
  }
}
