namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Windows.Forms;

  using PelvaVio.Client.Artwork;
  using PelvaVio.Client.Scanner.Interfaces;
  using PelvaVio.Client.SDK.Dialogs.Controls;
  using PelvaVio.Client.SDK.Dialogs.IO;
  using PelvaVio.Core.Log;

  /// <summary>
  /// Progress meter control.
  /// </summary>
  public class ScanProgressPanel : UserControl, Interop.PelvaVio.Client.SDK.IProgressMonitor
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ScanProgressPanel"/> class.
    /// </summary>
    public ScanProgressPanel()
    {
      this.InitializeComponent();
      this.BackgroundImage = ClientArtwork.dlg_progress;
      this.BackgroundImageLayout = ImageLayout.Stretch;
      this._headerLabel.Text = Resources.ProgressTitle;
      // A maximum of 100 lets percentages be assigned directly to Value.
      if (this._progress.Maximum != 100)
      {
        this._progress.Maximum = 100;
      }
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Reset()
    {
      this._progress.Value = 0;
      this._lastImage.BackgroundImage = null;
      this._label.Text = Resources.ScanInitializing;
    }

    /// <summary>
    /// Called when [image recieved].
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="args">
    /// The <see cref="ImageScannedEventArgs"/> instance containing the event data.
    /// </param>
    public void OnImageRecieved(object sender, ImageScannedEventArgs args)
    {
      try
      {
        byte[] bytes;

        using (var tempfile = TempFile.FromExtension(".tiff"))
        {
          args.Image.SaveTo(tempfile.TempPath, System.Drawing.Imaging.ImageFormat.Tiff);
          // Bytes are read inside the using block, before the temp file is disposed.
          bytes = File.ReadAllBytes(tempfile.TempPath);
        }

        // The stream is left open because a GDI+ image needs its source stream for its whole life.
        // Reading the bytes first frees the image from the temp file.
        Image image = Image.FromStream(new MemoryStream(bytes));
        this._lastImage.BackgroundImage = image;
      }
      catch (Exception ex)
      {
        // On failure the previous thumbnail stays.
        LogManager.GetLogger().Error(ex);
      }
    }

    /// <summary>
    /// Called when [status message].
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="args">
    /// The <see cref="ProgressChangedEventArgs"/> instance containing the event data.
    /// </param>
    public void OnStatusMessage(object sender, ProgressChangedEventArgs args)
    {
      // A non-string UserState becomes null and leaves the status line unchanged.
      this.SetProgress(args.ProgressPercentage, args.UserState as string);
    }

    /// <summary>
    /// Sets the progress.
    /// </summary>
    /// <param name="percentComplete">
    /// The percent complete.
    /// </param>
    /// <param name="statusMessage">
    /// The status message.
    /// </param>
    public void SetProgress(int percentComplete, string statusMessage)
    {
      // A null or empty message keeps the previous status text.
      if (!string.IsNullOrEmpty(statusMessage))
      {
        this._label.Text = statusMessage;
      }

      // ProgressBar throws ArgumentOutOfRangeException outside Minimum..Maximum, so callers must
      // pass 0 to 100.
      this._progress.Value = percentComplete;

      // Repaints at once so progress shows even if the message loop is not pumped between calls.
      this.Update();
    }

    /// <summary>
    /// Complete the progress monitoring.
    /// </summary>
    /// <param name="status">
    /// The status.
    /// </param>
    /// <param name="errorMessage">
    /// The error message.
    /// </param>
    public void Complete(Interop.PelvaVio.Client.SDK.OperationStatus status, string errorMessage)
    {
      // On ostOK the empty message keeps the last status text; otherwise the error message
      // replaces it.
      this.SetProgress(100, status == Interop.PelvaVio.Client.SDK.OperationStatus.OperationComplete ? string.Empty : errorMessage);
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

    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this._headerLabel = new PelvaVio.Client.SDK.Dialogs.Controls.HeaderLabel();
      this._progress = new System.Windows.Forms.ProgressBar();
      this._label = new System.Windows.Forms.Label();
      this._lastImage = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // _headerLabel
      // 
      this._headerLabel.BackColor = System.Drawing.Color.Transparent;
      this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this._headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this._headerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
      this._headerLabel.Location = new System.Drawing.Point(0, 0);
      this._headerLabel.MaximumSize = new System.Drawing.Size(99999, 24);
      this._headerLabel.MinimumSize = new System.Drawing.Size(5, 24);
      this._headerLabel.Name = "_headerLabel";
      this._headerLabel.Padding = new System.Windows.Forms.Padding(2);
      this._headerLabel.Size = new System.Drawing.Size(280, 24);
      this._headerLabel.TabIndex = 0;
      this._headerLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // _progress
      // 
      this._progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._progress.Location = new System.Drawing.Point(10, 92);
      this._progress.Name = "_progress";
      this._progress.Size = new System.Drawing.Size(260, 16);
      this._progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this._progress.TabIndex = 2;
      // 
      // _label
      // 
      this._label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._label.BackColor = System.Drawing.Color.Transparent;
      this._label.Location = new System.Drawing.Point(10, 27);
      this._label.Name = "_label";
      this._label.Size = new System.Drawing.Size(260, 62);
      this._label.TabIndex = 3;
      this._label.Text = "Initializing...";
      this._label.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      // 
      // _lastImage
      // 
      this._lastImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._lastImage.BackColor = System.Drawing.Color.Transparent;
      this._lastImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this._lastImage.Location = new System.Drawing.Point(10, 119);
      this._lastImage.Name = "_lastImage";
      this._lastImage.Size = new System.Drawing.Size(260, 150);
      this._lastImage.TabIndex = 4;
      // 
      // ScanProgressPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._lastImage);
      this.Controls.Add(this._progress);
      this.Controls.Add(this._label);
      this.Controls.Add(this._headerLabel);
      this.Name = "ScanProgressPanel";
      this.Size = new System.Drawing.Size(280, 280);
      this.ResumeLayout(false);

    }
    #endregion

    IContainer components;

    /// <summary>
    /// Header
    /// </summary>
    HeaderLabel _headerLabel;

    /// <summary>
    /// Progress meter.
    /// </summary>
    ProgressBar _progress;

    /// <summary>
    /// Status line.
    /// </summary>
    Label _label;
    Panel _lastImage;
  }
}
