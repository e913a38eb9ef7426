/*
 * Lists notes in a two-pane view and shows the selected note's description as HTML in an embedded
 * browser. One temporary .html file is shared: each selection rewrites it with the encoded text
 * between the header and footer read from embedded resources, and then the browser reloads it. The
 * browser may load only that file; other file links are blocked and any other link goes to
 * IClientBrowser. A note is bolded when its Id is not yet in _shownItems, which records notes
 * after they are shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio.Client.SDK.Dialogs.IO;

namespace PelvaVio.Client.SDK.Dialogs.Panels.Misc
{
  /// <summary>
  /// Displays a list of notification type messages. They appear grouped by date, and then
  /// they are separated into their own panes
  /// </summary>
  public class NotificationList : UserControl
  {
    private readonly static ILog Logger = LogManager.GetLogger();
    /// <summary>
    /// Ids of notes already displayed, compared ordinally; only the keys are used.
    /// </summary>
    private readonly Dictionary<string, string> _shownItems = new Dictionary<string, string>(StringComparer.Ordinal);
    /// <summary>
    /// Single page file that is rewritten for each note and is the only file the browser may open.
    /// </summary>
    private readonly TempFile _tempFile;
    private readonly string _htmlHeader;
    private readonly string _htmlFooter;

    public NotificationList()
    {
      InitializeComponent();
      _tempFile = TempFile.FromExtension(".html");

      _htmlHeader = ReadResource("HtmlHeader");
      _htmlFooter = ReadResource("HtmlFooter");
    }

    private static string ReadResource(string name)
    {
      try
      {
        // For example "PelvaVio.Client.SDK.Dialogs.Panels.Misc.Templates.HtmlHeader.txt". A missing
        // resource or a read error yields an empty string, so the page is then just the body.
        var stream = string.Format("{0}.Templates.{1}.txt", typeof(NotificationList).Namespace, name);
        
        using (var s = typeof(NotificationList).Assembly.GetManifestResourceStream(stream))
          if (s != null)
            using (var sr = new StreamReader(s))
              return sr.ReadToEnd();
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }

      return string.Empty;
    }

    /// <summary>
    /// Load the control displaying the specified notification messages
    /// </summary>
    public NotificationList(IContextNoteList messages)
      : this()
    {
      for (var i = 0; i < messages.Count; i++)
      {
        IContextNote note;
        // Stops at the first ordinal that cannot be read, so later notes are not listed.
        if (!messages.TryGetByOrdinal(i, out note)) break;

        var li = new ListViewItem(note.Name);
        // Short date pattern of the current culture.
        li.SubItems.Add(note.CreatedOn.ToString("d"));
        li.Tag = note;

        if (!_shownItems.ContainsKey(note.Id))
          li.Font = new Font(li.Font, FontStyle.Bold);
        _list.Items.Add(li);
      }

      // Shows the first note before Navigate so the temp file already holds its page; with an
      // empty list the list pane is hidden and the file holds a plain notice.
      if (_list.Items.Count > 0)
      {
        _list.Items[0].Selected = true;
        ShowMessageFrom(_list.Items[0]);
      }
      else
      {
        _splitter.Panel1Collapsed = true;

        File.WriteAllText(_tempFile.TempPath, Resources.NoNotificationsAvailable);
      }

      _browser.Navigate(_tempFile.TempPath);
    }

    private void BrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      // Defaults to blocking; the finally applies the result even when Launch throws.
      var cancel = true;

      try
      {
        if (e.Url.IsFile)
        {
          if (e.Url.LocalPath == _tempFile.TempPath)
            cancel = false;

          return;
        }

        // Non-file links open outside and stay cancelled here, so the page never leaves the temp
        // file.
        ServiceManager.Get<IClientBrowser>().Launch(e.Url);
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
      finally
      {
        e.Cancel = cancel;
      }
    }


    private void ListSelectedIndexChanged(object sender, EventArgs arg)
    {
      foreach (ListViewItem li in _list.SelectedItems)
        ShowMessageFrom(li);
    }

    private void ShowMessageFrom(ListViewItem li)
    {
      try
      {
        var note = (IContextNote)li.Tag;
        // Encoding comes before line breaks become tags, so note text cannot add markup. Example:
        // "a<b\r\nc" becomes "a&lt;b<br />c".
        var msg = System.Net.WebUtility.HtmlEncode(note.Description ?? string.Empty);
        msg = msg.Replace("\r", "").Replace("\n", "<br />");
        msg = _htmlHeader + msg + _htmlFooter;

        File.WriteAllText(_tempFile.TempPath, msg);
        
        // Reloads the temp file in place instead of navigating again.
        _browser.Refresh();       
        _shownItems.Add(note.Id, note.Id);
      }
      catch (Exception ex)
      {
        LogManager.GetLogger().Error(ex);
      }
    }

    private void ListSizeChanged(object sender, EventArgs e)
    {
      // The date column keeps 150 pixels and the name column takes the rest, so a 500-wide list
      // gives 350.
      _list.Columns[0].Width = _list.Width - 150;
      _list.Columns[1].Width = 150;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._splitter = new System.Windows.Forms.SplitContainer();
      this._list = new System.Windows.Forms.ListView();
      this._browser = new System.Windows.Forms.WebBrowser();
      System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
      System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this._splitter.Panel1.SuspendLayout();
      this._splitter.Panel2.SuspendLayout();
      this._splitter.SuspendLayout();
      this.SuspendLayout();
      // 
      // _splitter
      // 
      this._splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._splitter.Dock = System.Windows.Forms.DockStyle.Fill;
      this._splitter.Location = new System.Drawing.Point(0, 0);
      this._splitter.Name = "_splitter";
      this._splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // _splitter.Panel1
      // 
      this._splitter.Panel1.Controls.Add(this._list);
      // 
      // _splitter.Panel2
      // 
      this._splitter.Panel2.Controls.Add(this._browser);
      this._splitter.Size = new System.Drawing.Size(500, 300);
      this._splitter.SplitterDistance = 100;
      this._splitter.TabIndex = 0;
      // 
      // _list
      // 
      this._list.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2});
      this._list.Dock = System.Windows.Forms.DockStyle.Fill;
      this._list.FullRowSelect = true;
      this._list.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this._list.HideSelection = false;
      this._list.Location = new System.Drawing.Point(0, 0);
      this._list.MultiSelect = false;
      this._list.Name = "_list";
      this._list.Size = new System.Drawing.Size(496, 96);
      this._list.TabIndex = 0;
      this._list.UseCompatibleStateImageBehavior = false;
      this._list.View = System.Windows.Forms.View.Details;
      this._list.SelectedIndexChanged += new System.EventHandler(this.ListSelectedIndexChanged);
      this._list.SizeChanged += new System.EventHandler(this.ListSizeChanged);
      // 
      // _browser
      // 
      this._browser.AllowWebBrowserDrop = false;
      this._browser.Dock = System.Windows.Forms.DockStyle.Fill;
      this._browser.IsWebBrowserContextMenuEnabled = false;
      this._browser.Location = new System.Drawing.Point(0, 0);
      this._browser.MinimumSize = new System.Drawing.Size(20, 20);
      this._browser.Name = "_browser";
      this._browser.ScriptErrorsSuppressed = true;
      this._browser.Size = new System.Drawing.Size(496, 192);
      this._browser.TabIndex = 0;
      this._browser.TabStop = false;
      this._browser.WebBrowserShortcutsEnabled = false;
      this._browser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.BrowserNavigating);
      // 
      // columnHeader1
      // 
      columnHeader1.Text = "Notification";
      columnHeader1.Width = 200;
      // 
      // columnHeader2
      // 
      columnHeader2.Text = "Date";
      columnHeader2.Width = 100;
      // 
      // NotificationList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._splitter);
      this.MinimumSize = new System.Drawing.Size(300, 200);
      this.Name = "NotificationList";
      this.Size = new System.Drawing.Size(500, 300);
      this._splitter.Panel1.ResumeLayout(false);
      this._splitter.Panel2.ResumeLayout(false);
      this._splitter.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private SplitContainer _splitter;
    private ListView _list;
    private WebBrowser _browser;

  }
}
