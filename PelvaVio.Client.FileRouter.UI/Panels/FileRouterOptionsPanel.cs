/*
 * Lists the file-routing choices as TaskpadButtons in a scrolling panel inside FileRouterDlg. A
 * FileRouterViewController, seeded from the task's client, folder and availability flags, feeds a
 * FileRouterOptionsView that supplies the buttons. The controller's PropertyChanged events are
 * queued back onto the UI thread to rebuild descriptions and visibility. Each route is shown
 * according to the controller's flags; the tag-document route also needs an account marked as a
 * feature accounting package, found through a REST query. A clicked button's Tag selects the
 * request built in RouteSelected, RouteFile hands the file to the matching RouteFileTo call, and a
 * true result is reported to FileRouterDlg.FileRouteCompleted.
 */
namespace PelvaVio.Client.FileRouter.UI.Panels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Common.Interfaces.Events;
    using Common.UI.Taskpad;
    using Core.EventBroker;
    using Core.Log;
    using DataModel;
    using DataModel.Controllers;
    using DataModel.FileRouter;
    using DataModel.Navigation;
    using Dialogs;
    using Resources = PelvaVio.Client.FileRouter.UI.Resources;
    using Views;

    public sealed partial class FileRouterOptionsPanel : Panel 
    {
        private readonly FileRouterDlg _fileRouterDlg;
        private static readonly ILog Logger = LogManager.GetLogger(); 
        /// <summary>
        /// These delegates let BeginInvoke run UpdateView and UpdateRouteDescription on the panel's
        /// UI thread.
        /// </summary>
        private delegate void UpdateRouteDescriptions();
        private delegate void UpdateViewOptions();

        private readonly Common.Interfaces.Tasks.FileRouterTask _fileRouterContext;

        private List<TaskpadButton> _routeOptions = new List<TaskpadButton>(); 
        private int _routesAvailable;

        private FileRouterOptionsView _fileRouterView;
        private FileRouterViewController _fileRouterController;

        private IContainer components;

        public FileRouterOptionsPanel(FileRouterDlg fileRouterDlg, Common.Interfaces.Tasks.FileRouterTask context)
        {
            // Registered as a publisher for the panel's lifetime; OnDisposed unregisters it.
            ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);

            // Counts the routes shown. ShowHideControl increments it on every call with show set
            // to true, and each visibility pass resets it first.
            _routesAvailable = 0;
            _fileRouterDlg = fileRouterDlg;
            _fileRouterContext = context;

            InitializeComponent();

            Disposed += OnDisposed;

            Dock = DockStyle.Fill;
            AutoScroll = true;

            // Client, folder and route availability are copied from the task once here; later
            // changes arrive through the controller's PropertyChanged.
            var controller = new FileRouterViewController();

            var selectedClient = new ConnectedDesktopSelectedClient {ClientName = _fileRouterContext.SelectedClient, SelectedFolder = _fileRouterContext.SelectedFolder,};
            controller.SelectedClientInfo = selectedClient;
            var options = new FileRouteOptions {IsConnectedDesktopAvailable = _fileRouterContext.IsConnectedDesktopAvailable, IsScanToPdfAvailable = _fileRouterContext.IsScanToPdfAvailable, IsQbToolbarAvailable = _fileRouterContext.IsToolbarIsAvailable,};
            controller.FileRouteOptions = options;
            
            // Runs in the constructor, so the first UpdateView builds the buttons synchronously
            // while the panel is still empty.
            Initialize(controller);
        }
        
        /// <summary>
        /// Reads the count left by the latest visibility pass. That count includes every route
        /// asked to be shown, whether or not a matching button was found.
        /// </summary>
        public int RouteOptionsCount
        {
            get
            {
                return _routesAvailable;
            }
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            // Returning the current location prevents the panel from
            // scrolling to the active control when the panel loses and regains focus
            return activeControl.GetType() == typeof(TaskpadButton) ? DisplayRectangle.Location : AutoScrollPosition;
        }

        private void Initialize(FileRouterViewController fileRouterController)
        {
            _fileRouterController = fileRouterController;

            // The view holds the controller's current option and client objects;
            // FileRouterOnPropertyChanged reassigns them on each change.
            _fileRouterView = new FileRouterOptionsView {FileRouteOptions = _fileRouterController.FileRouteOptions, DekstopClientInfo = _fileRouterController.SelectedClientInfo};

            _fileRouterController.PropertyChanged += FileRouterOnPropertyChanged;

            UpdateView();
        }

        private void OnDisposed(object sender, EventArgs eventArgs)
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterPublisher(this);
            if (_fileRouterController != null)
            {
                _fileRouterController.PropertyChanged -= FileRouterOnPropertyChanged;
            }
        }

        private void FileRouterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _fileRouterView.FileRouteOptions = _fileRouterController.FileRouteOptions;
            _fileRouterView.DekstopClientInfo = _fileRouterController.SelectedClientInfo;
            // BeginInvoke throws when the panel has no window handle; the empty catch discards
            // that and any other error, leaving the buttons unrefreshed.
            try
            {
                // An options change reruns the full UpdateView; a client change only rebuilds
                // descriptions, which still reapplies visibility.
                if (e.PropertyName == "FileRouteOptions")
                {
                    BeginInvoke(new UpdateViewOptions(UpdateView));
                }
                if (e.PropertyName == "SelectedClientInfo")
                {
                    BeginInvoke(new UpdateRouteDescriptions(UpdateRouteDescription));
                }
            }
            catch { }
        }

        private void UpdateView()
        {
            // Buttons are created only while the panel is empty, so later calls reuse them and
            // only refresh descriptions and visibility.
            if (Controls.Count == 0)
            {
                _fileRouterView.LoadOptions();
                AddOptions(_fileRouterView.Options);
                foreach (var taskpadButton in _routeOptions)
                {
                    TaskpadButton button = taskpadButton;
                    // Naming each button by its Title lets UpdateRouteControlDescription and
                    // ShowHideControl find it through Controls.Find with the resource link text.
                    button.Name = taskpadButton.Title;
                    Controls.Add(button);
                }
            }

            // Passing true goes through UpdateRouteDescription, which ends by calling
            // SetRouteVisibility(false) to recount the routes and show or hide the buttons.
            SetRouteVisibility(true);

            // Scrolls the last added button into view.
            ScrollControlIntoView(Controls[Controls.Count - 1]);
        }

        private void UpdateRouteDescription()
        {
            // A null folder becomes an empty string so the Length checks below can run.
            if (string.IsNullOrEmpty(_fileRouterController.SelectedClientInfo.SelectedFolder))
            {
                _fileRouterController.SelectedClientInfo.SelectedFolder = string.Empty;
            }

            if (_fileRouterController.FileRouteOptions.IsConnectedDesktopAvailable)
            {
                // Example: client X with folder Y uses the client-folder format with both values;
                // with no folder, only the client name is formatted.
                string desciption = _fileRouterController.SelectedClientInfo.SelectedFolder.Length > 0
                    ? string.Format(Resources.RouteDC_Description_ClientFolder, _fileRouterController.SelectedClientInfo.ClientName,
                        _fileRouterController.SelectedClientInfo.SelectedFolder)
                    : string.Format(Resources.RouteDC_Description_ClientNoFolder, _fileRouterController.SelectedClientInfo.ClientName);

                // With neither a client nor a folder, the Connected Desktop route is switched off
                // in the controller options, so the visibility pass at the end hides it.
                if (string.IsNullOrEmpty(_fileRouterController.SelectedClientInfo.ClientName) &&
                    string.IsNullOrEmpty(_fileRouterController.SelectedClientInfo.SelectedFolder))
                {
                    _fileRouterController.FileRouteOptions.IsConnectedDesktopAvailable = false;
                }
                else
                {
                    desciption += Environment.NewLine;
                    desciption += Resources.RouteDC_SubTitle;
                    UpdateRouteControlDescription(Resources.RouteDC_Link, desciption);
                }
            }

            // The scan route gets the same text but keeps its availability even without a client.
            if (_fileRouterController.FileRouteOptions.IsScanToPdfAvailable)
            {
                string description = _fileRouterController.SelectedClientInfo.SelectedFolder.Length > 0
                    ? string.Format(Resources.RouteDC_Description_ClientFolder, _fileRouterController.SelectedClientInfo.ClientName,
                        _fileRouterController.SelectedClientInfo.SelectedFolder)
                    : string.Format(Resources.RouteDC_Description_ClientNoFolder, _fileRouterController.SelectedClientInfo.ClientName);

                description += Environment.NewLine;
                description += Resources.RouteDC_SubTitle;
                UpdateRouteControlDescription(Resources.RouteScan_Link, description);
            }

            SetRouteVisibility(false);
        }

        private void UpdateRouteControlDescription(string title, string description)
        {
            try
            {
                // Find searches nested controls too. No match, or a control that is not a
                // TaskpadButton, throws, and the empty catch leaves the description unchanged.
                var control = Controls.Find(title, true)[0];
                var ctrl = ((TaskpadButton)control);
                ctrl.Description = description;
            }
            catch { }
        }

        private void ShowHideControl(string title, bool show)
        {
            try
            {
                if (show)
                {
                    _routesAvailable++;
                }
                // Only the first control with this name is shown or hidden.
                if (Controls.Find(title, true).Length > 0)
                {
                    Controls.Find(title, true)[0].Visible = show;
                }
            }
            catch { }
        }

        private void RouteSelected(object sender, EventArgs eventArgs)
        {
            // Buttons whose Tag is not a non-empty string do nothing.
            if (string.IsNullOrEmpty(((TaskpadButton)sender).Tag as string))
            {
                return;
            }

            var args = new FileRouterRequestEventArgs();
            string tag = ((TaskpadButton)sender).Tag.ToString();

            if (tag == Resources.RouteDC_Action || tag == Resources.RouteScan_Action)
            {
                // When scanning is available, the request is routed to the scan action even from
                // the Connected Desktop button.
                if (!_fileRouterController.FileRouteOptions.IsScanToPdfAvailable)
                {
                    // They are using the DC only, not Scan To Pdf
                    args.RouteDescription = string.Format(Resources.Route_ClientFolderToClient, _fileRouterController.SelectedClientInfo.ClientName,
                        _fileRouterController.SelectedClientInfo.SelectedFolder);
                    args.RouteDescription += Environment.NewLine;
                    args.RouteDescription += Resources.RouteDC_SubTitle;
                    args.FolderName = _fileRouterContext.SelectedFolder;
                    args.RouteTo = tag;
                }
                else
                {
                    // Scan To Pdf - need to force the route to the Scanner with Attach option
                    args.RouteDescription = string.Format(Resources.Route_ClientFolderToScan, _fileRouterController.SelectedClientInfo.ClientName,
                        _fileRouterController.SelectedClientInfo.SelectedFolder);
                    args.RouteDescription += Environment.NewLine;
                    args.RouteDescription += Resources.RouteDC_SubTitle;
                    args.FolderName = _fileRouterContext.SelectedFolder;
                    args.RouteTo = Resources.RouteScan_Action;
                }
            }

            // Inbox, default and tag-document requests each carry a fixed description and no
            // folder.
            if (tag == Resources.RouteInbox_Action)
            {
                args.RouteDescription = Resources.RouteInbox_Description;
                args.FolderName = string.Empty;
                args.RouteTo = tag;
            }

            if (tag == Resources.RouteDefault_Action)
            {
                args.RouteDescription = Resources.RouteDefault_Description;
                args.FolderName = string.Empty;
                args.RouteTo = tag;
            }

            if (tag == Resources.RouteTagDoc_Action)
            {
                args.RouteDescription = Resources.RouteTagDoc_Description;
                args.FolderName = string.Empty;
                args.RouteTo = tag;
            }

            // The file path always comes from the task context, not from the button.
            args.Filename = _fileRouterContext.Filename;

            // FileRouterDlg is told only when RouteFile returns true.
            if (RouteFile(args))
            {
                _fileRouterDlg.FileRouteCompleted(args);
            }
        }

        /// <summary>
        /// Returns true when this panel has finished with the request, and the original file is
        /// deleted after each successful attach. Inbox returns true even when its attach fails,
        /// with RouteCanceled set. A failed toolbar, Connected Desktop or scan attach falls through
        /// and returns false.
        /// </summary>
        public bool RouteFile(FileRouterRequestEventArgs args)
        {
            // For Connected Desktop and scan requests, the scan window is tried before Connected
            // Desktop, and the first that accepts the file ends the call.
            if (args.RouteTo.Equals(Resources.RouteDC_Action) || args.RouteTo.Equals(Resources.RouteScan_Action))
            {
                // Get from Connected Desktop route or directly from Scanner?
                if (RouteFileTo.OnAttachToScanWindow(args.Filename))
                {
                    RouteFileTo.DeleteFile(args.Filename);
                    return true;
                }
                if (RouteFileTo.OnAttachToConnectedDesktop(args.Filename))
                {
                    RouteFileTo.DeleteFile(args.Filename);
                    return true;
                }
            }

            if (args.RouteTo.Equals(Resources.RouteDefault_Action))
            {
                if (RouteFileTo.OnAttachToToolbar(args.Filename))
                {
                    RouteFileTo.DeleteFile(args.Filename);
                    return true;
                }
                // Failure - don't close - ask to see if they want to attach to Inbox instead
                _fileRouterDlg.RouteCanceled = true;
                MessageBox.Show(this, Resources.FailedToAttachQuickBooks, Resources.FailedToAttachTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (args.RouteTo.Equals(Resources.RouteInbox_Action))
            {
                if (RouteFileTo.OnAttachToInbox(args.Filename))
                {
                    RouteFileTo.DeleteFile(args.Filename);
                    return true;
                }
                _fileRouterDlg.RouteCanceled = true;

                return true;
            }

            if (args.RouteTo.Equals(Resources.RouteTagDoc_Action))
            {
                // for the tag and save function, we don't want the attachment to be sent to any linked application
                // (QuickBooks, for example) until it has been tagged and uploaded - so move the attachment to
                // a downloaded attachments folder
                var destFolder = Path.Combine(_fileRouterContext.BelnoRenRootFolder, _fileRouterContext.AutoFileTempFolder);               
                // The hidden attribute is set only when the folder is first created. Path.Combine
                // returns AutoFileTempFolder unchanged if it is an absolute path.
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder).Attributes = FileAttributes.Hidden;
                }

                var destFile = Path.Combine(destFolder, Path.GetFileName(args.Filename));
                // The copy overwrites any earlier file of the same name, and a copy failure throws
                // out of RouteFile. The original is deleted before tagging starts, and tagging
                // receives the temp path.
                File.Copy(args.Filename, destFile, true);
                RouteFileTo.DeleteFile(args.Filename);

                RouteFileTo.OnAttachToDocTagging(destFile, _fileRouterContext);

                return true;
            }

            return false;
        }

        private void SetRouteVisibility(bool updateRouteDescriptions)
        {
            // Are the buttons visible?
            if (Controls.Count == 0)
            {
                return;
            }

            if (updateRouteDescriptions)
            {
                UpdateRouteDescription();
            }
            else
            {
                // Example: with Connected Desktop and scan available, the toolbar not available
                // and no feature accounting package, the count ends at 3 (Connected Desktop, scan,
                // inbox).
                _routesAvailable = 0;
                ShowHideControl(Resources.RouteDC_Link, _fileRouterController.FileRouteOptions.IsConnectedDesktopAvailable);
                ShowHideControl(Resources.RouteDefault_Link, _fileRouterController.FileRouteOptions.IsQbToolbarAvailable);
                ShowHideControl(Resources.RouteScan_Link, _fileRouterController.FileRouteOptions.IsScanToPdfAvailable);
                // Each pass makes a REST call to decide whether the tag-document route is shown.
                ShowHideControl(Resources.RouteTagDoc_Link, IsFeatureAccounting());
                // Inbox is always offered.
                ShowHideControl(Resources.RouteInbox_Link, true);
            }
        }

        private bool IsFeatureAccounting()
        {
            AccountNode[] accounts = null;
            try
            {
                // Any failure in the account query is logged as a warning and hides the
                // tag-document route.
                var connector = new RestConnection(ServiceManager.Get<IHttpRestService>());
                accounts = connector.PathRoot.GetAccounts(true).ToArray();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                return false;
            }
            
            // True when at least one account is flagged as a feature accounting package; an empty
            // list gives false.
            if (accounts.Any(a => a.IsFeatureAccountingPackage))
            {
                return true;
            }

            return false;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dock Fill, set in the constructor after this runs, overrides the size set here.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // TaskPanelOptions
            //
            Margin = new System.Windows.Forms.Padding(8);
            Padding = new System.Windows.Forms.Padding(8);
            Size = new System.Drawing.Size(167, 66);
            ResumeLayout(false);
        }
        #endregion
    }
}
