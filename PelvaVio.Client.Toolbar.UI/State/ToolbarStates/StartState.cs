/*
 * Builds the toolbar's first look before sign-in. Each image button gets four images: normal,
 * pressed, hot and disabled. The labels show the attach caption, zero documents and an empty
 * sticky note. The marketplace button is shown only when the database's application type maps to a
 * marketplace. A later network report that combines signed in with network available returns the
 * sign-in transition, and every other report is handled by the base class.
 */
using System.Drawing;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Constants;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Toolbar.UI.State.ToolbarStates
{
  internal sealed class StartState : ToolbarState
  {
    public StartState(IToolbarWindow toolbar, IApplicationContext database)
      : base(toolbar, database)
    {
      Toolbar.SignInButton.SetImages(
        ClientArtwork.btn_signin_48,
        ClientArtwork.btn_signin_48_down,
        ClientArtwork.btn_signin_48_hot,
        ClientArtwork.btn_signin_48_dis);

      // The notify button reuses its normal image as its disabled image, so it looks the same when
      // disabled.
      Toolbar.ClientMessagesButton.SetImages(
        ClientArtwork.btn_notify_48,
        ClientArtwork.btn_notify_48_down,
        ClientArtwork.btn_notify_48_hot,
        ClientArtwork.btn_notify_48);

      // client toolbar is showing the "Attach Page" button
      Toolbar.AttachLabel = Resources.AttachLabel;
      Toolbar.AttachButton.SetImages(
        ClientArtwork.attach_48,
        ClientArtwork.attach_48_down,
        ClientArtwork.attach_48_hot,
        ClientArtwork.attach_48_dis);

      // no documents to show
      Toolbar.DocCountLabel = Resources.ZeroDocuments;
      Toolbar.DocumentButton.SetImages(
        ClientArtwork.folder_document_48,
        ClientArtwork.folder_document_48_down,
        ClientArtwork.folder_document_48_hot,
        ClientArtwork.folder_document_48_dis);

      // show the empty sticky note icon
      Toolbar.StickyNoteLabel = Resources.StickyNoteEmpty;
      Toolbar.StickyNoteButton.SetImages(
        ClientArtwork.note_normal_48,
        ClientArtwork.note_normal_48_down,
        ClientArtwork.note_normal_48_hot,
        ClientArtwork.note_normal_48_dis);

      // Stays null when there is no database, the application type is null, or TryGet finds no
      // match.
      Marketplace marketplace = null;
      if (Database != null && Database.ApplicationType != null)
      {
        Marketplace.TryGet(Database.ApplicationType, out marketplace);
      }

      // Assigned even when null, so the window's marketplace always agrees with the button's
      // visibility set below.
      Toolbar.Marketplace = marketplace;
      if (marketplace != null)
      {
        Toolbar.MarketplaceButton.SetImages(marketplace.Image, marketplace.DownImage, marketplace.HotImage, marketplace.DisableImage);
        Toolbar.MarketplaceButtonToolTip = marketplace.Tooltip;
      }
      Toolbar.MarketplaceButton.Visible = (marketplace != null);

      // Runs after every button and label is set up, and applies the None background state.
      DisableToolbar(DisabledBar.None);
    }

    /// <summary>
    /// Only both conditions together leave the start state here; for example, SignedIn with no
    /// network falls through to the base handling.
    /// </summary>
    public override ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
    {
      //this was the firsttime through login
      if (signIn == SignInStatus.SignedIn && status == NetworkStatus.NetworkAvailable)
      {
        return MakeSignInTransition(false);
      }

      return base.SetNetworkStatus(status, signIn);
    }
  }
}
