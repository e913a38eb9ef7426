/*
 * A picture banner that uses the dlg_BannerWarning artwork as its background from construction.
 */
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.SDK.Dialogs.Controls
{
    public class BannerWarning :PictureBanner
    {
        public BannerWarning()
		{
			BackgroundImage = ClientArtwork.dlg_BannerWarning;
		}
	}
}
