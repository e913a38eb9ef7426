// Stand-in for GdPicture's GdViewer Pro 4 (see AxGdViewer.cs): the zoom modes the scan preview sets.
namespace GdViewerPro4
{
    public enum ViewerZoomMode
    {
        ZoomModeCustom = 0,
        ZoomMode100 = 1,
        ZoomModeFitToControl = 2,
        // the whole page in the control (051's scan preview); shown like ZoomModeFitToControl
        ZoomModeBestfit = 3,
    }
}
