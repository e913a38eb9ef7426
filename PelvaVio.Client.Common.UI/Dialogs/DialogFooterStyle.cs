namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// None and Empty are separate values, so code may treat a missing footer differently from an
    /// empty one. The buttons are flags, so Help can be added to any footer
    /// (e.g. Standard | Help); the other names are the spellings the dialogs use (Bottom: the
    /// accept and cancel buttons at the bottom, which the dialogs using it take over).
    /// </summary>
    [System.Flags]
    public enum DialogFooterStyle
    {
        None = 0,
        Empty = 1,
        Ok = 2,
        CancelOnly = 4,
        Close = 8,
        Help = 16,
        OkCopy = Ok | 32,
        AcceptCancel = Ok | CancelOnly,
        AcceptAndCancel = AcceptCancel,
        OkCancel = AcceptCancel,
        OKCancel = AcceptCancel,
        Standard = AcceptCancel,
        Default = AcceptCancel,
        CloseOnlyButtonFooter = Close,
        Bottom = AcceptCancel
    }
}
