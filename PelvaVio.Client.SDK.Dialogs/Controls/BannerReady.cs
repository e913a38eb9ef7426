/*
 * A picture banner that uses the dlg_BannerReady artwork as its background from construction.
 */
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.SDK.Dialogs.Controls
{
    public class BannerReady : PictureBanner
    {
        public BannerReady()
		{
            BackgroundImage = ClientArtwork.dlg_BannerReady;
		}
    }
}
