namespace PelvaVio.Client.FileRouter.UI.Panels
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Common.UI.Taskpad;
    using Views;

    public sealed partial class FileRouterOptionsPanel
    {
        private readonly ToolTip _tips = new ToolTip();
        private readonly FileRouterImageMap _images = new FileRouterImageMap();

        /// <summary>
        /// Makes one route button per option; the action goes into the Tag that RouteSelected
        /// reads. Added in reverse, because a top-docked control added last is shown first.
        /// </summary>
        private void AddOptions(IEnumerable<FileRouteOption> options)
        {
            var buttons = new List<TaskpadButton>();
            foreach (var option in options)
            {
                Image image;
                _images.TryGetImage(option.Icon, out image);
                var button = new TaskpadButton(_tips, image, option.Title, option.Description) { Tag = option.Action, HasClickEvent = true };
                button.Click += RouteSelected;
                buttons.Add(button);
            }
            buttons.Reverse();
            _routeOptions.AddRange(buttons);
        }
    }
}
