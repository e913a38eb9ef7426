/*
 * A vertical WinForms toolbar whose seven buttons act on an application context opened through the
 * SDK object. OpenToolbar closes any earlier context, opens a new one, attaches _monitor to it and
 * enables the panel. State updates then come in through OnStateChanged, which moves to the UI
 * thread and passes the state to every child that implements IContextStateMonitor. Button clicks
 * and dropped files call the current _context, so they depend on OpenToolbar having run.
 * Connection events from the event broker refresh the context, and destroying the handle
 * unsubscribes and closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.SDK.Dialogs.Delegates;
using PelvaVio.Client.SDK.Dialogs.Utilities;
using PelvaVio.Client.SDK.Implementation.Communications;
using PelvaVio.Client.SDK.UI.Cotrols;
using PelvaVio.Client.SDK.UI.Implementation;
using ApplicationContext = PelvaVio.Client.SDK.UI.Implementation.ApplicationContext;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.UI.Panels
{
  public sealed class ToolbarPanel : UserControl, ICustomToolbar
  {
    private static readonly ILog Logger = LogManager.GetLogger();
    private readonly BelnoRenClientSDK _sdk;
    /// <summary>
    /// Wraps RefreshState in an EventHandlerForActiveControl bound to this panel; ConnectionChanged
    /// calls through this wrapper and never calls RefreshState directly.
    /// </summary>
    private readonly EventHandler SafeRefreshState;
    private readonly ToolbarStateMonitor _monitor;

    /// <summary>
    /// Created in OnHandleCreated rather than the constructor, because it is given this control and
    /// the handle can be recreated.
    /// </summary>
    private FileDropTarget _dropTarget;
    private bool _useGradient;
    private Color _gradientColor;
    private IApplicationContext _context;

    private IContainer components;
    private ToolTip _tips;
    private LogonButton _logonButton;

    public ToolbarPanel()
    {
      // One monitor instance is kept for the panel's lifetime, so the same object can be added to
      // each new context and removed from the old one.
      _monitor =
        new ToolbarStateMonitor(this);

      _sdk =
        new BelnoRenClientSDK();

      SafeRefreshState =
        new EventHandlerForActiveControl<EventArgs>(this, RefreshState).EventHandler;

      InitializeComponent();

      _useGradient =
        true;

      BackColor =
        SystemColors.ActiveCaption;

      _gradientColor =
        SystemColors.GradientActiveCaption;

      // hide all buttons until we tell it to open or show
      foreach (Control ctl in Controls)
        ctl.Visible = false;
      // The panel stays disabled until OpenToolbar enables it. While disabled, ToolbarIsEnabled is
      // false and the background paints in ControlDark shades.
      Enabled = false;

      // Registering makes the [EventSubscription] method ConnectionChanged receive broker events.
      // OnHandleDestroyed undoes this.
      ServiceManager
        .Get<IEventBroker>()
        .RegisterSubscriber(this);
    }

    /// <summary>
    /// Unlocks features of this toolbar instance
    /// </summary>
    /// <param name="clientId">Client Identifier to be used for unlocking the features</param>
    public void Unlock(string clientId)
    {
      _sdk.Unlock(clientId);
    }

    public IApplicationContext OpenToolbar(string applicationType, string applicationId
      , string suggestedTitle)
    {
      // The previous context is detached and closed before it is replaced. If that throws, the
      // error is swallowed and the field cleared so the new open still goes ahead.
      if (_context != null)
      {
        try
        {
          _context.RemoveStateMonitor(_monitor);
          _context.Close();
        }
        catch
        {
          // must have been closed when the connection went down.
          _context = null;
        }
      }

      _context = _sdk.Open(applicationType, applicationId, suggestedTitle);

      _context.AddStateMonitor(_monitor);

      // Reading Handle creates the window handle if it does not exist yet, which also runs
      // OnHandleCreated and sets up the drop target.
      _context.HWndDialogOwner = Handle;

      Enabled = true;

      return _context;
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      _dropTarget = new FileDropTarget(this);
      _dropTarget.FileDrop += OnDropFiles;
      base.OnHandleCreated(e);
    }

    private void OnDropFiles(object sender, FileDropEventArgs e)
    {
      // The attach runs inside a DialogActivity scope for this panel, and the scope is disposed
      // even when the call throws.
      using (new DialogActivity(this))
      {
        try
        {
          // Adding a try-catch block because initially all cancel actions were disabled (because they were offline)
          // and because we are not safely guarding whether we are on the network thread or not.
          _context.AttachDocuments(e.FileNames);
        }
        catch (Exception ex)
        {
          // Failures go to the shared error handler instead of escaping the drop event.
          ExceptionHandling.Instance.OnError(ex);
        }
      }
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
      // Unsubscribing comes first, so no connection event refreshes a context that is being torn
      // down.
      ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);

      if (_context != null)
      {
        try
        {
          _context.RemoveStateMonitor(_monitor);
          _context.HWndDialogOwner = IntPtr.Zero;
          _context.Close();
        }
        finally
        {
          // The field is cleared even when Close throws. Unlike in OpenToolbar, that exception
          // still propagates here.
          _context = null;
        }
      }

      base.OnHandleDestroyed(e);
    }

    public bool BackgroundGradient
    {
      get { return _useGradient; }
      set
      {
        _useGradient = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Colours are exposed as ARGB ints via ToArgb and FromArgb; for example,
    /// unchecked((int)0xFF0000FF) is opaque blue. Each setter invalidates the panel so it repaints.
    /// </summary>
    public int BackgroundColor
    {
      get { return BackColor.ToArgb(); }
      set
      {
        BackColor = Color.FromArgb(value);
        Invalidate();
      }
    }

    public int BackgroundGradientColor
    {
      get { return _gradientColor.ToArgb(); }
      set
      {
        _gradientColor = Color.FromArgb(value);
        Invalidate();
      }
    }

    /// <summary>
    /// True only when the panel is enabled and at least one child button is enabled. If every
    /// button is disabled, the background is painted as disabled.
    /// </summary>
    private bool ToolbarIsEnabled
    {
      get
      {
        if (Enabled)
        {
          foreach (Control control in Controls)
          {
            if (control.Enabled)
              return true;
          }
        }

        return false;
      }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      PaintBackground(e.Graphics);
    }

    private void PaintBackground(Graphics graphics)
    {
      try
      {
        Rectangle clientRect = ClientRectangle;
        // A zero-width or zero-height rectangle would make the LinearGradientBrush constructor
        // throw, so painting is skipped.
        if (clientRect.Width <= 0 || clientRect.Height <= 0)
        {
          return;
        }

        Color color1 = BackColor;
        Color color2 = _gradientColor;

        if (!ToolbarIsEnabled)
        {
          color1 = SystemColors.ControlDark;
          color2 = SystemColors.ControlDarkDark;
        }

        // Both brushes are created on every paint, but only the one chosen by _useGradient fills
        // the rectangle.
        using (Brush solidBrush = new SolidBrush(color1))
        using (Brush gradientBrush = new LinearGradientBrush(clientRect, color1, color2, LinearGradientMode.ForwardDiagonal))
        {
          graphics.FillRectangle(_useGradient ? gradientBrush : solidBrush, clientRect);
        }
      }
      catch (Exception ex)
      {
        // Paint errors are logged as warnings and not rethrown, so painting never raises an
        // exception.
        Logger.Warn(ex);
      }
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // The gradient spans the whole client rectangle, so a resize must repaint all of it, not
      // just the newly exposed strip.
      Invalidate();
    }

    [EventSubscription("event://PelvaVio/ConnectionChanged")]
    public void ConnectionChanged(object sender, ConnectionChangedEventArgs args)
    {
      SafeRefreshState(sender, args);
    }

    private void RefreshState(object sender, EventArgs args)
    {
      // Only a concrete ApplicationContext is refreshed; a null context or another implementation
      // is ignored.
      var context = _context as ApplicationContext;
      if (context != null)
      {
        context.Refresh();
      }
    }

    internal void OnStateChanged(IContextState state)
    {
      if (InvokeRequired)
      {
        // BeginInvoke queues the update and returns at once, so the caller continues before the
        // buttons change.
        BeginInvoke(new Action<IContextState>(PerformStateChanged), state);
        return;
      }

      PerformStateChanged(state);
    }

    private void PerformStateChanged(IContextState state)
    {
      // Layout is suspended while each button applies the state, so all visibility changes are
      // laid out in one pass.
      SuspendLayout();

      try
      {
        foreach (Control ctrl in Controls)
        {
          // this could be done without a catelog<>iface lookup as it's just 
          // an iteration thru the current control set, but couldn't support 
          // additing contols (SDKToolbarControl instances) at run time...
          var stateHandler = ctrl as IContextStateMonitor;
          if (stateHandler != null)
          {
            stateHandler.StateChanged(state);
          }
        }
      }
      finally
      {
        ResumeLayout();
        // ensure that any newly visible control is repainted.
        Refresh();
      }
    }

    /// <summary>
    /// These handlers use _context without a check, so they require OpenToolbar to have set it and
    /// the handle not to have been destroyed since.
    /// </summary>
    private void Provision(object sender, EventArgs e)
    {
      _context.Provision();
    }

    private void Attach(object sender, EventArgs e)
    {
      _context.Attach();
    }

    private void ViewDocuments(object sender, EventArgs e)
    {
      _context.ViewDocuments();
    }

    private void ViewNote(object sender, EventArgs e)
    {
      _context.ViewNote();
    }

    private void ViewInbox(object sender, EventArgs e)
    {
      _context.ViewInbox();
    }

    private void ViewMessages(object sender, EventArgs e)
    {
      _context.ViewMessages();
    }

    private void Logon(object sender, EventArgs e)
    {
      // Logon goes through the SDK object rather than the context, so it does not need an open
      // context.
      _sdk.InitiateLogon();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Docked controls are placed from the last one added to the first. Provision therefore sits at
    /// the top edge, with attach, documents and note below it. At the bottom, logon sits lowest,
    /// with messages and then inbox above it, matching the Location values.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      _tips = new ToolTip(components);
      _logonButton = new LogonButton();
      ProvisionButton provisionButton = new ProvisionButton();
      AttachButton attachButton = new AttachButton();
      ViewDocsButton viewDocumentsButton = new ViewDocsButton();
      ViewNoteButton viewNoteButton = new ViewNoteButton();
      ViewMessagesButton viewMessagesButton = new ViewMessagesButton();
      ViewInboxButton viewInboxButton = new ViewInboxButton();
      SuspendLayout();

      //
      // provisionButton
      // 
      provisionButton.BackColor = Color.Transparent;
      provisionButton.Dock = DockStyle.Top;
      provisionButton.Location = new Point(5, 5);
      provisionButton.MaximumSize = new Size(50, 80);
      provisionButton.MinimumSize = new Size(50, 80);
      provisionButton.Name = "provisionButton1";
      provisionButton.Padding = new Padding(1);
      provisionButton.Size = new Size(50, 80);
      provisionButton.TabIndex = 0;
      provisionButton.Click += Provision;
      // 
      // attachButton
      // 
      attachButton.BackColor = Color.Transparent;
      attachButton.Dock = DockStyle.Top;
      attachButton.Location = new Point(5, 85);
      attachButton.MaximumSize = new Size(50, 80);
      attachButton.MinimumSize = new Size(50, 80);
      attachButton.Name = "attachButton1";
      attachButton.Padding = new Padding(1);
      attachButton.Size = new Size(50, 80);
      attachButton.TabIndex = 1;
      attachButton.Click += Attach;
      // 
      // viewDocumentsButton
      // 
      viewDocumentsButton.BackColor = Color.Transparent;
      viewDocumentsButton.Dock = DockStyle.Top;
      viewDocumentsButton.Location = new Point(5, 165);
      viewDocumentsButton.MaximumSize = new Size(50, 80);
      viewDocumentsButton.MinimumSize = new Size(50, 80);
      viewDocumentsButton.Name = "viewDocsButton1";
      viewDocumentsButton.Padding = new Padding(1);
      viewDocumentsButton.Size = new Size(50, 80);
      viewDocumentsButton.TabIndex = 2;
      viewDocumentsButton.Click += ViewDocuments;
      // 
      // viewNoteButton
      // 
      viewNoteButton.BackColor = Color.Transparent;
      viewNoteButton.Dock = DockStyle.Top;
      viewNoteButton.Location = new Point(5, 245);
      viewNoteButton.MaximumSize = new Size(50, 80);
      viewNoteButton.MinimumSize = new Size(50, 80);
      viewNoteButton.Name = "viewNoteButton1";
      viewNoteButton.Padding = new Padding(1);
      viewNoteButton.Size = new Size(50, 80);
      viewNoteButton.TabIndex = 3;
      viewNoteButton.Click += ViewNote;
      // 
      // _viewMessagesButton
      // 
      viewMessagesButton.BackColor = Color.Transparent;
      viewMessagesButton.Dock = DockStyle.Bottom;
      viewMessagesButton.Location = new Point(5, 405);
      viewMessagesButton.MaximumSize = new Size(50, 80);
      viewMessagesButton.MinimumSize = new Size(50, 80);
      viewMessagesButton.Name = "viewMessagesButton1";
      viewMessagesButton.Padding = new Padding(1);
      viewMessagesButton.Size = new Size(50, 80);
      viewMessagesButton.TabIndex = 5;
      viewMessagesButton.Click += ViewMessages;
      // 
      // viewInboxButton
      // 
      viewInboxButton.BackColor = Color.Transparent;
      viewInboxButton.Dock = DockStyle.Bottom;
      viewInboxButton.Location = new Point(5, 325);
      viewInboxButton.MaximumSize = new Size(50, 80);
      viewInboxButton.MinimumSize = new Size(50, 80);
      viewInboxButton.Name = "viewInboxButton1";
      viewInboxButton.Padding = new Padding(1);
      viewInboxButton.Size = new Size(50, 80);
      viewInboxButton.TabIndex = 6;
      viewInboxButton.Click += ViewInbox;
      // 
      // _logonButton
      // 
      _logonButton.BackColor = Color.Transparent;
      _logonButton.Dock = DockStyle.Bottom;
      _logonButton.Location = new Point(5, 485);
      _logonButton.MaximumSize = new Size(50, 80);
      _logonButton.MinimumSize = new Size(50, 80);
      _logonButton.Name = "_logonButton";
      _logonButton.Padding = new Padding(1);
      _logonButton.Size = new Size(50, 80);
      _logonButton.TabIndex = 4;
      _logonButton.Click += Logon;
      // 
      // ToolbarPanel
      // 
      Controls.Add(viewInboxButton);
      Controls.Add(viewMessagesButton);
      Controls.Add(_logonButton);
      Controls.Add(viewNoteButton);
      Controls.Add(viewDocumentsButton);
      Controls.Add(attachButton);
      Controls.Add(provisionButton);
      MaximumSize = new Size(58, 9999);
      MinimumSize = new Size(58, 50);
      Name = "ToolbarPanel";
      Padding = new Padding(5);
      Size = new Size(58, 570);
      ResumeLayout(false);
    }
  }
}
