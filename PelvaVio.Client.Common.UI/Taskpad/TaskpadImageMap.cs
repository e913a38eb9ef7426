using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>
    /// The pictures of the launch-pad icons: each TaskpadIcons member is the name of a
    /// ClientArtwork picture. A picture is read once per map.
    /// </summary>
    public class TaskpadImageMap
    {
        private readonly Dictionary<TaskpadIcons, Image> _images = new Dictionary<TaskpadIcons, Image>();

        public bool TryGetImage(TaskpadIcons icon, out Image image)
        {
            if (!_images.TryGetValue(icon, out image))
            {
                PropertyInfo property = typeof(ClientArtwork).GetProperty(icon.ToString(), BindingFlags.Public | BindingFlags.Static);
                image = property == null ? null : property.GetValue(null, null) as Image;
                if (image == null)
                    return false;
                _images[icon] = image;
            }
            return true;
        }
    }
}
