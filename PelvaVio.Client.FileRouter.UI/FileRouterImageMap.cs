/*
 * Maps FileRouterIcons values to artwork images, filling in inbox_48 and attach_48 on
 * construction; TryGetImage returns false with a null image for any other icon.
 */
namespace PelvaVio.Client.FileRouter.UI
{
    using System.Collections.Generic;
    using System.Drawing;
    using PelvaVio.Client.Artwork;

    public class FileRouterImageMap
    {
        private readonly Dictionary<FileRouterIcons, Image> _icons = new Dictionary<FileRouterIcons, Image>();

        public FileRouterImageMap()
        {
            _icons[FileRouterIcons.inbox_48] = ClientArtwork.inbox_48;
            _icons[FileRouterIcons.attach_48] = ClientArtwork.attach_48;
        }

        public bool TryGetImage(FileRouterIcons icon, out Image img)
        {
            return _icons.TryGetValue(icon, out img);
        }
    }
}
