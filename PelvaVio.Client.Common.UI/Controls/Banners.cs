/*
 * Two picture banners that differ only in the background image each one takes from the client
 * artwork when it is constructed.
 */
using System.Windows.Forms;

using PelvaVio.Client;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Common.UI.Controls
{
  public class BannerReady : PictureBanner
  {
    public BannerReady()
    : base()
    {
      BackgroundImage = ClientArtwork.dlg_BannerReady;
    }
  }

  public class BannerWarning : PictureBanner
  {
    public BannerWarning()
    : base()
    {
      BackgroundImage = ClientArtwork.dlg_BannerWarning;
    }
  }
}
