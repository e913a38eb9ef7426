/*
 * Eight edge and corner positions, plus None for no anchor at all.
 */
namespace PelvaVio.Client.Common.UI.PageInfo
{
    public enum AnchorPoint
    {
        None,
        TopLeft,
        TopCenter,
        TopRight,
        MidLeft,
        MidRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
