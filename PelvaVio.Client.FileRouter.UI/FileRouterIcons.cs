namespace PelvaVio.Client.FileRouter.UI
{
    /// <summary>
    /// The pictures a file route button can show (see FileRouterImageMap).
    /// </summary>
    public enum FileRouterIcons
    {
        inbox_48,
        attach_48
    }
}
