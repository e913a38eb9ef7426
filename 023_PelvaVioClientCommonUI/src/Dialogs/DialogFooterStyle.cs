namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// None and Empty are separate values, so code may treat a missing footer differently from an
    /// empty one.
    /// </summary>
    public enum DialogFooterStyle
    {
        None,
        Empty,
        AcceptCancel,
        Close
    }
}
