namespace PelvaVio.Client.CaptureOnTouch.Properties
{
    using System.Drawing;

    /// <summary>
    /// The pictures of the settings dialog, each read from the embedded resource of the same name
    /// in this assembly.
    /// </summary>
    internal static class Resources
    {
        private static Image GetImage(string name)
        {
            return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream(name));
        }

        internal static Image attach_48_dis { get { return GetImage("attach_48_dis"); } }
        internal static Image inbox_pelvavio_48 { get { return GetImage("inbox_pelvavio_48"); } }
        internal static Image scansnap_48 { get { return GetImage("scansnap_48"); } }
    }
}
