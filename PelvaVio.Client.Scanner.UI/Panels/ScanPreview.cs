/*
 * Shows a preview of a scanned document's first attachment. If the file exists, is under a size
 * limit and has a listed image or PDF extension, it is copied to a managed temp file with the same
 * extension and shown in the embedded viewer with page, zoom and rotate buttons. Any other file
 * falls back to a file details panel. DisplayResults picks the attachment and retries once without
 * preview if loading throws, while SetImage swaps the single temp file held in _tempfile. Rotation
 * is handed to subscribers of OnRotateImage, and OnAllowRotateImage lets them enable each rotate
 * button per page.
 */
using System;
using System.IO;
using PelvaVio.Client.Scanner.UI;
using PelvaVio.Client.Scanner.UI.Events;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Scanner.UI.Panels
{
  public class ScanPreview : System.Windows.Forms.UserControl
  {
    #region Events

    /// <summary>
    /// Raised by the rotate buttons with the current page and -90 or 90. The handler is expected to
    /// change the stored image, after which the same page is displayed again.
    /// </summary>
    public event ImageRotateEventHandler OnRotateImage;
    /// <summary>
    /// Queried by SetPageControls once per direction. It is only raised when OnRotateImage also has
    /// subscribers, so without a rotate handler each button takes the Allowed value the args carry
    /// before any handler runs.
    /// </summary>
    public event AllowImageRotateEventHandler OnAllowRotateImage;

    // *********************************************************************
    //    Events to rotate the image
    // *********************************************************************
    #endregion

    #region Variables

    // *********************************************************************
    //  Variables
    // *********************************************************************
    public ScanPreview() : this( DocUpload.New() ) { }

    /// <summary>
    /// Temp copy of the attachment shown in the viewer. It is null when no preview was attempted,
    /// is replaced by SetImage and is released on Disposed.
    /// </summary>
    private IManagedTempFile _tempfile = null;

    // *********************************************************************
    //  Methods
    // *********************************************************************
    public ScanPreview( IDocument document )
    {
      InitializeComponent();

      _viewer.SilentMode = true;

      // setup the button images
      _prev.Image = ClientArtwork.btn_prev_page_16;
      _next.Image = ClientArtwork.btn_next_page_16;
      _zoomin.Image = ClientArtwork.btn_zoom_in_16;
      _zoomout.Image = ClientArtwork.btn_zoom_out_16;
      _rotateleft.Image = ClientArtwork.btn_rotate_left_16;
      _rotateright.Image = ClientArtwork.btn_rotate_right_16;

      // hides the user controls to begin with
      navigationPanel.Visible = false;
      _details.Visible = false;

      // load the background in
      this.BackgroundImage = ClientArtwork.dlg_preview;
      // set the gdviewer license code
      _viewer.SetLicenseNumber( "YOUR-GDVIEWER-LICENSE-NUMBER" );

      // The viewer and temp file are released from the Disposed event, while the Dispose override
      // below only handles the designer container.
      Disposed += ScanPreview_Disposed;
    }

    // dispose unmanaged resources
    private void ScanPreview_Disposed( object sender, EventArgs e )
    {
      // dispose unmanaged resources
      if ( _viewer != null )
      {
        // Nulling each field after disposal makes a second Disposed call skip it.
        _viewer.Dispose();
        _viewer = null;
      }

      // dispose unmanaged resource
      if ( _tempfile != null )
      {
        _tempfile.Dispose();
        _tempfile = null;
      }
    }

    // *********************************************************************
    //  Displays the results of a scanned document
    // *********************************************************************
    public void DisplayResults( IDocument document )
    {
      // Preview is only attempted when the document has exactly one attachment. With several, the
      // first one is shown through the details panel. A null document passes false here.
      DisplayResults
      (
        document,
        document != null && document.DocAttachments.Count == 1
      );
    }

    // overload parameter allows to prevent recursion
    private void DisplayResults( IDocument document, bool preview )
    {
      navigationPanel.Visible = false;
      _details.Visible = false;

      // If loading throws, the error is logged and the call is repeated once with preview false so
      // the details panel is used. The false flag keeps the catch from recursing again.
      try
      {
        // Only the first attachment is shown, since the break ends the loop after it. An empty
        // collection leaves the navigation bar and details hidden.
        foreach ( DocAttachment attachment in document.DocAttachments )
        {
          SetImage( attachment.File.Path, preview );
          break;
        }
      }
      catch ( Exception ex )
      {
        LogManager.GetLogger().Error( ex.Message, ex );

        if ( preview == true ) DisplayResults( document, false );
      }
    }

    // *********************************************************************
    // Sets the attachment to be displayed in the PictureBox control,
    // or uses the regular browser to display the attachment.
    // *********************************************************************
    public void SetImage( String attachment, Boolean preview )
    {
      // dispose previous temp file
      var oldtempfile = _tempfile;
      // The old temp file is kept in a local and disposed in the finally block, after the viewer
      // has been cleared or has loaded the new copy.
      _tempfile = null;

      // get extension from file path
      var attachmentExt = Path.GetExtension( attachment ).TrimStart( '.' );

      // Preview can only be narrowed here, never widened: the file must exist and be smaller than
      // 102400000 bytes, otherwise the details panel is used.
      if ( preview ) preview = ( File.Exists( attachment ) && ( new FileInfo( attachment ).Length < 102400000 ) );
      if ( preview )
      {
        // Extensions are compared in lower case, so PNG and png both match. An extension missing
        // from this list, or a path with no extension, turns preview off.
        switch ( attachmentExt.ToLower() )
        {
          case "pdf":
          case "tif": case "tiff": case "bmp": case "dib": case "rle":
          case "wbmp": case "ico": case "emf": case "gif": case "jpeg":
          case "jpg": case "jpe": case "jif": case "jfif": case "jng":
          case "jp2": case "j2k": case "psp": case "exr": case "hdr":
          case "iff": case "png": case "raw": case "sgi": case "wmf":
          case "pnm": case "ppm": case "pbm": case "pgm": case "rppm":
          case "rpgm": case "rpbm": case "ras": case "pcx": case "tga":
          case "cut": case "pcd": case "mng": case "dds": case "koa":
          case "xbm": case "xpm":
            break;
          default:
            preview = false;
            break;
        }
      }


      // create the temp file with the attachment extension
      // we need this to allow the gdviewer component to correctly 
      // guess the file type.
      if ( preview ) _tempfile = ServiceManager.Instance.Get<IManagedTempFileService>().CreateWithExtension( attachmentExt );

      // If File.Copy or DisplayFromFile throws, the controls are not toggled and the exception
      // reaches the caller after the old temp file is disposed. DisplayResults then catches it and
      // retries without preview.
      try
      {
        // clear the current display
        _viewer.Clear();

        if ( preview == true )
        {
          // copy document to preview
          File.Copy( attachment, _tempfile.Path, true );

          // display from temp file path
          _viewer.DisplayFromFile( _tempfile.Path );

          // A load that leaves CurrentPage at 0 is treated as a failed preview, so the details
          // panel is shown instead.
          preview = _viewer.CurrentPage > 0;
        }

        // toggle controls
        navigationPanel.Visible = preview;
        // Viewer and details occupy the same bounds, so exactly one of them is made visible.
        _viewer.Visible = preview;
        _details.Visible = !preview;

        if ( preview == true )
        {
          _headerLbl.Text = Resources.PreviewTitle;
          _viewer.ZoomMode = GdViewerPro4.ViewerZoomMode.ZoomModeFitToControl;
          // set the page visuals
          SetPageControls();
        }
        else
        {
          _headerLbl.Text = Resources.FileInfoTitle;
          // The details panel receives the original path, not the temp copy.
          _details.SetFile( attachment );
        }
      }
      finally
      {
        oldtempfile?.Dispose();
      }
    }

    // set content of upper right corner of file preview window
    private void SetPageControls()
    {
      // set the page label
      pageLabel.Text = Resources.PageLabelFormat( _viewer.CurrentPage, _viewer.GetTotalFrame() );

      // alright now turn off next/back based on page numbers
      _prev.Enabled = _viewer.CurrentPage > 1;
      // Example: on page 2 of 3 both previous and next are enabled, and on page 3 of 3 only
      // previous is.
      _next.Enabled = _viewer.CurrentPage < _viewer.GetTotalFrame();

      // setup the rotate right/left buttons
      if ( navigationPanel.Visible == true )
      {
        // check left
        AllowImageRotateEventArgs eventArgs = new AllowImageRotateEventArgs( _viewer.CurrentPage, -90 );
        // Each direction gets fresh args, so the answer for one button does not carry into the
        // other.
        if ( ( OnAllowRotateImage != null ) && ( OnRotateImage != null ) )
        {
          OnAllowRotateImage( this, eventArgs );
        }// if

        _rotateleft.Enabled = eventArgs.Allowed;

        eventArgs = new AllowImageRotateEventArgs( _viewer.CurrentPage, 90 );
        if ( ( OnAllowRotateImage != null ) && ( OnRotateImage != null ) )
        {
          OnAllowRotateImage( this, eventArgs );
        }// if

        _rotateright.Enabled = eventArgs.Allowed;
      }// if
    }

    // *********************************************************************
    //  Show the next page
    // *********************************************************************
    private void nextPage_Click( object sender, EventArgs e )
    {
      // go to the next frame
      _viewer.DisplayNextFrame();

      // set the page visuals
      SetPageControls();
    }

    // *********************************************************************
    //  Show the previous page
    // *********************************************************************
    private void previousPage_Click( object sender, EventArgs e )
    {
      // go to the previous frame
      _viewer.DisplayPreviousFrame();

      // set the page visuals
      SetPageControls();
    }

    // *********************************************************************
    //  Zoom in the image
    // *********************************************************************
    private void _zoomin_Click( object sender, EventArgs e )
    {
      // zoom in
      _viewer.Zoom = Math.Min( 10, _viewer.Zoom * 2 );
    }

    // *********************************************************************
    // Zoom out the images
    // *********************************************************************
    private void _zoomout_Click( object sender, EventArgs e )
    {
      // zoom out
      _viewer.Zoom = Math.Max( 0.01, _viewer.Zoom / 2 );
    }

    // *********************************************************************
    // Rotate the images to the left
    // *********************************************************************
    private void _rotateleft_Click( object sender, EventArgs e )
    {
      // The page is captured before the event so that the same page can be shown again after the
      // handler changes the image.
      int page = _viewer.CurrentPage;

      ImageRotateEventArgs eventArgs = new ImageRotateEventArgs( page, -90 );
      if ( OnRotateImage != null )
      {
        // call the event handler that will rotate the existing image
        OnRotateImage( this, eventArgs );

        // if this is called without an exception handler, one occurs with the ocx if ChangeImage happens right after
        try
        {
          // Swallowing the exception here lets SetPageControls still run and refresh the buttons.
          _viewer.DisplayFrame( page );
        }
        catch { }

        // set the controls
        SetPageControls();
      }// if
    }

    // *********************************************************************
    // Rotate the images to the right
    // *********************************************************************
    private void _rotateright_Click( object sender, EventArgs e )
    {
      // Same flow as rotating left, but with +90. Nothing happens when no handler subscribes.
      int page = _viewer.CurrentPage;

      ImageRotateEventArgs eventArgs = new ImageRotateEventArgs( page, 90 );
      if ( OnRotateImage != null )
      {
        // call the event handler that will rotate the existing image
        OnRotateImage( this, eventArgs );

        // if this is called without an exception handler, one occurs with the ocx if ChangeImage happens right after
        try
        {
          _viewer.DisplayFrame( page );
        }
        catch { }

        // set the controls
        SetPageControls();
      }// if
    }

    // *********************************************************************
    //  Designer code.
    // *********************************************************************
    System.ComponentModel.IContainer components;

    /// <summary>
    /// Only the designer container is disposed here. The viewer and temp file are handled by
    /// ScanPreview_Disposed, which is raised during base.Dispose.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
      {
        components.Dispose();
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// ActiveX viewer wrapper. It is set to null once the control has been disposed.
    /// </summary>
    private AxGdViewerPro4.AxGdViewer _viewer;
    private System.Windows.Forms.Button _prev;
    private System.Windows.Forms.Button _next;
    private System.Windows.Forms.Panel navigationPanel;
    private System.Windows.Forms.Label pageLabel;
    private System.Windows.Forms.Button _zoomout;
    private System.Windows.Forms.Button _zoomin;
    private System.Windows.Forms.Button _rotateright;
    private System.Windows.Forms.Button _rotateleft;
    private PelvaVio.Client.Common.UI.Controls.HeaderLabel _headerLbl;
    private FileDetailsInfo _details;

    /// <summary>
    /// Designer layout: viewer and details share the same 264 by 217 area under the docked header,
    /// with the navigation bar and a 5 pixel spacer docked at the bottom.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ScanPreview ) );
      this._viewer = new AxGdViewerPro4.AxGdViewer();
      this.navigationPanel = new System.Windows.Forms.Panel();
      this.pageLabel = new System.Windows.Forms.Label();
      this._next = new System.Windows.Forms.Button();
      this._rotateright = new System.Windows.Forms.Button();
      this._rotateleft = new System.Windows.Forms.Button();
      this._zoomout = new System.Windows.Forms.Button();
      this._zoomin = new System.Windows.Forms.Button();
      this._prev = new System.Windows.Forms.Button();
      this._headerLbl = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
      this._details = new PelvaVio.Client.Scanner.UI.Panels.FileDetailsInfo();
      System.Windows.Forms.Label hspacer = new System.Windows.Forms.Label();
      ( (System.ComponentModel.ISupportInitialize)( this._viewer ) ).BeginInit();
      this.navigationPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // hspacer
      // 
      hspacer.BackColor = System.Drawing.Color.Transparent;
      hspacer.Dock = System.Windows.Forms.DockStyle.Bottom;
      hspacer.Location = new System.Drawing.Point( 5, 246 );
      hspacer.Name = "hspacer";
      hspacer.Size = new System.Drawing.Size( 270, 5 );
      hspacer.TabIndex = 1;
      // 
      // _viewer
      // 
      this._viewer.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) );
      this._viewer.Enabled = true;
      this._viewer.Location = new System.Drawing.Point( 8, 29 );
      this._viewer.Name = "_viewer";
      this._viewer.OcxState = ( (System.Windows.Forms.AxHost.State)( resources.GetObject( "_viewer.OcxState" ) ) );
      this._viewer.Size = new System.Drawing.Size( 264, 217 );
      this._viewer.TabIndex = 0;
      // 
      // navigationPanel
      // 
      this.navigationPanel.BackColor = System.Drawing.Color.Transparent;
      this.navigationPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.navigationPanel.Controls.Add( this.pageLabel );
      this.navigationPanel.Controls.Add( this._next );
      this.navigationPanel.Controls.Add( this._rotateright );
      this.navigationPanel.Controls.Add( this._rotateleft );
      this.navigationPanel.Controls.Add( this._zoomout );
      this.navigationPanel.Controls.Add( this._zoomin );
      this.navigationPanel.Controls.Add( this._prev );
      this.navigationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.navigationPanel.Location = new System.Drawing.Point( 5, 251 );
      this.navigationPanel.Name = "navigationPanel";
      this.navigationPanel.Size = new System.Drawing.Size( 270, 24 );
      this.navigationPanel.TabIndex = 2;
      // 
      // pageLabel
      // 
      this.pageLabel.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) );
      this.pageLabel.Location = new System.Drawing.Point( 76, 0 );
      this.pageLabel.Name = "pageLabel";
      this.pageLabel.Size = new System.Drawing.Size( 114, 20 );
      this.pageLabel.TabIndex = 3;
      this.pageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // _next
      // 
      this._next.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Right );
      this._next.FlatAppearance.BorderSize = 0;
      this._next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._next.Location = new System.Drawing.Point( 246, 0 );
      this._next.Margin = new System.Windows.Forms.Padding( 0 );
      this._next.Name = "_next";
      this._next.Size = new System.Drawing.Size( 20, 20 );
      this._next.TabIndex = 6;
      this._next.UseVisualStyleBackColor = true;
      this._next.Click += new System.EventHandler( this.nextPage_Click );
      // 
      // _rotateright
      // 
      this._rotateright.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Right );
      this._rotateright.FlatAppearance.BorderSize = 0;
      this._rotateright.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._rotateright.Location = new System.Drawing.Point( 216, 0 );
      this._rotateright.Margin = new System.Windows.Forms.Padding( 0 );
      this._rotateright.Name = "_rotateright";
      this._rotateright.Size = new System.Drawing.Size( 20, 20 );
      this._rotateright.TabIndex = 5;
      this._rotateright.UseVisualStyleBackColor = true;
      this._rotateright.Click += new System.EventHandler( this._rotateright_Click );
      // 
      // _rotateleft
      // 
      this._rotateleft.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Right );
      this._rotateleft.FlatAppearance.BorderSize = 0;
      this._rotateleft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._rotateleft.Location = new System.Drawing.Point( 196, 0 );
      this._rotateleft.Margin = new System.Windows.Forms.Padding( 0 );
      this._rotateleft.Name = "_rotateleft";
      this._rotateleft.Size = new System.Drawing.Size( 20, 20 );
      this._rotateleft.TabIndex = 4;
      this._rotateleft.UseVisualStyleBackColor = true;
      this._rotateleft.Click += new System.EventHandler( this._rotateleft_Click );
      // 
      // _zoomout
      // 
      this._zoomout.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left );
      this._zoomout.FlatAppearance.BorderSize = 0;
      this._zoomout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._zoomout.Location = new System.Drawing.Point( 50, 0 );
      this._zoomout.Margin = new System.Windows.Forms.Padding( 0 );
      this._zoomout.Name = "_zoomout";
      this._zoomout.Size = new System.Drawing.Size( 20, 20 );
      this._zoomout.TabIndex = 2;
      this._zoomout.UseVisualStyleBackColor = true;
      this._zoomout.Click += new System.EventHandler( this._zoomout_Click );
      // 
      // _zoomin
      // 
      this._zoomin.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left );
      this._zoomin.FlatAppearance.BorderSize = 0;
      this._zoomin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._zoomin.Location = new System.Drawing.Point( 30, 0 );
      this._zoomin.Margin = new System.Windows.Forms.Padding( 0 );
      this._zoomin.Name = "_zoomin";
      this._zoomin.Size = new System.Drawing.Size( 20, 20 );
      this._zoomin.TabIndex = 1;
      this._zoomin.UseVisualStyleBackColor = true;
      this._zoomin.Click += new System.EventHandler( this._zoomin_Click );
      // 
      // _prev
      // 
      this._prev.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | System.Windows.Forms.AnchorStyles.Left );
      this._prev.FlatAppearance.BorderSize = 0;
      this._prev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._prev.Location = new System.Drawing.Point( 0, 0 );
      this._prev.Margin = new System.Windows.Forms.Padding( 0 );
      this._prev.Name = "_prev";
      this._prev.Size = new System.Drawing.Size( 20, 20 );
      this._prev.TabIndex = 0;
      this._prev.UseVisualStyleBackColor = true;
      this._prev.Click += new System.EventHandler( this.previousPage_Click );
      // 
      // _headerLbl
      // 
      this._headerLbl.BackColor = System.Drawing.Color.Transparent;
      this._headerLbl.Dock = System.Windows.Forms.DockStyle.Top;
      this._headerLbl.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel );
      this._headerLbl.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 51 ) ) ) ), ( (int)( ( (byte)( 51 ) ) ) ), ( (int)( ( (byte)( 153 ) ) ) ) );
      this._headerLbl.Location = new System.Drawing.Point( 5, 5 );
      this._headerLbl.MaximumSize = new System.Drawing.Size( 99999, 24 );
      this._headerLbl.MinimumSize = new System.Drawing.Size( 5, 24 );
      this._headerLbl.Name = "_headerLbl";
      this._headerLbl.Padding = new System.Windows.Forms.Padding( 2 );
      this._headerLbl.Size = new System.Drawing.Size( 270, 24 );
      this._headerLbl.TabIndex = 3;
      this._headerLbl.TabStop = false;
      this._headerLbl.Text = "Preview";
      this._headerLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // _details
      // 
      this._details.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                | ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) );
      this._details.BackColor = System.Drawing.Color.Transparent;
      this._details.Location = new System.Drawing.Point( 8, 29 );
      this._details.Name = "_details";
      this._details.Size = new System.Drawing.Size( 264, 217 );
      this._details.TabIndex = 4;
      // 
      // ScanPreview
      // 
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.Controls.Add( this._viewer );
      this.Controls.Add( hspacer );
      this.Controls.Add( this.navigationPanel );
      this.Controls.Add( this._headerLbl );
      this.Controls.Add( this._details );
      this.MinimumSize = new System.Drawing.Size( 200, 200 );
      this.Name = "ScanPreview";
      this.Padding = new System.Windows.Forms.Padding( 5 );
      this.Size = new System.Drawing.Size( 280, 280 );
      ( (System.ComponentModel.ISupportInitialize)( this._viewer ) ).EndInit();
      this.navigationPanel.ResumeLayout( false );
      this.ResumeLayout( false );
    }

    #endregion
  }
}
