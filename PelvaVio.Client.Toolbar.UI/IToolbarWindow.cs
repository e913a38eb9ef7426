/*
 * Describes the toolbar window that the toolbar state objects drive. States read its label and
 * image buttons, push captions and tooltips through write-only setters, assign the marketplace,
 * and pick the background with a DisabledBar value. It also re-exposes window members such as
 * visibility, disposal flags, InvokeRequired and BeginInvoke, so callers can check the window's
 * status and thread before touching it.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Menus;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI.State;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Toolbar.UI
{
  interface IToolbarWindow : IWin32Window, IHaveUserContext
  {
    //Labels
    Label ConnectionLabel { get; }
    /// <summary>
    /// StartState assigns null here when no marketplace matches the database's application type,
    /// and then hides the marketplace button.
    /// </summary>
    Marketplace Marketplace { get; set; }

    //Image Buttons
    ImageButton DocumentButton { get; }
    ImageButton AttachButton { get; }
    ImageButton StickyNoteButton { get; }
    ImageButton SignInButton { get; }
    ImageButton ClientMessagesButton { get; }
    ImageButton MarketplaceButton { get;  }

    //Toolbar Setters (ImageButtons) 
    string DocCountLabel { set; }
    string AttachLabel { set; }
    string StickyNoteLabel { set; }
    string SignInLabel { set; }
    string ClientMessagesLabel { set; }
    string DocCountToolTip { set; }
    string AttachToolTip { set; }
    string StickyNoteToolTip { set; }
    string SignInButtonToolTip { set; }
    string ClientMessagesButtonToolTip { set; }
    string MarketplaceButtonToolTip { set; }
    DisabledBar EnabledBackground { set; }
    IMenuHost MenuHost { get; }

    HostInfo Host { get; }

    void SetToolTip(bool pending);
    void PostDetails();
    /// <summary>
    /// Takes a MethodInvoker, so the work passed in takes no arguments and returns nothing.
    /// </summary>
    void RunOnMyThread(MethodInvoker del);

    event FormClosingEventHandler FormClosing;
    new Control ToControl();
    new void Invalidate();
    new bool Visible { get; set; }
    new bool Disposing { get; }
    new bool IsDisposed { get; }
    new bool InvokeRequired { get; }
    new IAsyncResult BeginInvoke(Delegate delegat, params object[] param);
    IDisposable Suspend();
  }
}
