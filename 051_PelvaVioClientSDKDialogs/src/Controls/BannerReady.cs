namespace PelvaVio.Client.SDK.Dialogs.Controls
{
    /// <summary>
    /// Banner whose background is the ready artwork.
    /// </summary>
    public class BannerReady : PictureBanner
    {
        public BannerReady()
		{
            BackgroundImage = ClientArtwork.dlg_BannerReady;
		}
    }
}
