namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// Selects the header look; Warning is a distinct style from Default. None and Supress show
    /// no header; Warning and Error show the warning banner; the small styles show a low header
    /// without the subtitle; Plain and TitleText show no header image.
    /// </summary>
    public enum DialogHeaderStyle
    {
        None,
        Default,
        Warning,
        Error,
        Supress,
        Plain,
        TitleText,
        Small,
        SmallHeader,
        Compact,
        Single,
        Standard,
        Custom,
        Above,
        Advancement,
        Description,
        Icon,
        Large
    }
}
