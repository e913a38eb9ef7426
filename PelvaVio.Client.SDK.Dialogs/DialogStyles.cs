namespace PelvaVio.Client.SDK.Dialogs
{
    /// <summary>
    /// The header of a <see cref="Bases.DialogBox"/>: none, or the banner with title, subtitle and image.
    /// </summary>
    public enum DialogHeaderStyle
    {
        None,
        Default,
    }

    /// <summary>
    /// The buttons in the footer of a <see cref="Bases.DialogBox"/>: OK and Cancel, or one Close
    /// button that accepts what the dialog shows (its OnOK runs) and closes it.
    /// </summary>
    public enum DialogFooterStyle
    {
        AcceptCancel,
        Close,
    }
}
