namespace PelvaVio.Client.FileRouter.UI.Views
{
    using System.Collections.Generic;
    using Common.Interfaces.Events;
    using DataModel.FileRouter;

    /// <summary>
    /// One route the File Router offers: the button's title (also its control name), its
    /// description, the action string that RouteSelected compares and its picture.
    /// </summary>
    public class FileRouteOption
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
        public FileRouterIcons Icon { get; set; }
    }

    /// <summary>
    /// The routes of the File Router dialog. LoadOptions builds every route once; which of them are
    /// shown is decided by the panel from FileRouteOptions.
    /// </summary>
    public class FileRouterOptionsView
    {
        private readonly List<FileRouteOption> _options = new List<FileRouteOption>();

        public FileRouteOptions FileRouteOptions { get; set; }

        public ConnectedDesktopSelectedClient DekstopClientInfo { get; set; }

        public IEnumerable<FileRouteOption> Options
        {
            get { return _options; }
        }

        public void LoadOptions()
        {
            _options.Clear();
            _options.Add(new FileRouteOption { Title = Resources.RouteDC_Link, Description = Resources.RouteDC_SubTitle, Action = Resources.RouteDC_Action, Icon = FileRouterIcons.attach_48 });
            _options.Add(new FileRouteOption { Title = Resources.RouteScan_Link, Description = Resources.RouteDC_SubTitle, Action = Resources.RouteScan_Action, Icon = FileRouterIcons.attach_48 });
            _options.Add(new FileRouteOption { Title = Resources.RouteDefault_Link, Description = Resources.RouteDefault_Description, Action = Resources.RouteDefault_Action, Icon = FileRouterIcons.attach_48 });
            _options.Add(new FileRouteOption { Title = Resources.RouteTagDoc_Link, Description = Resources.RouteTagDoc_Description, Action = Resources.RouteTagDoc_Action, Icon = FileRouterIcons.attach_48 });
            _options.Add(new FileRouteOption { Title = Resources.RouteInbox_Link, Description = Resources.RouteInbox_Description, Action = Resources.RouteInbox_Action, Icon = FileRouterIcons.inbox_48 });
        }
    }
}
