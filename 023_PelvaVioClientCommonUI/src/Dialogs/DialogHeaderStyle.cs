namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// Selects the header look; Warning is a distinct style from Default.
    /// </summary>
    public enum DialogHeaderStyle
    {
        None,
        Default,
        Warning
    }
}
