/*
 * Drives an accounts navigation view. It opens a REST connection to get a navigation root, tracks
 * the selected node and folder, and lists child nodes, keeping only account, container and vault
 * nodes. Child lists come either synchronously or from a background delegate invocation, whose
 * progress and completion callbacks all pass through the owner-supplied invoke delegate. Changing
 * the selected folder raises PropertyChanged and then publishes the selected client name and
 * folder. The constructor registers the instance as an event-broker publisher, and Dispose
 * unregisters it and disposes the connection.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CSharpTest.Net.Collections;
using BelnoRen.Rest;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

#endregion

namespace PelvaVio.Client.DataModel.Controllers
{
    public class AccountsViewController : INotifyPropertyChanged, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Every callback from the background fetch goes through this delegate, so the owner
        /// decides where those callbacks run.
        /// </summary>
        public delegate void OwnerBeginInvoke(Delegate f, params object[] args);

        private OwnerBeginInvoke _ownerInvoke;
        private RestConnection _conn;
        private NavigationRoot _root;
        private RestObject _selectedNode;
        private string _selectedFolder;
        private Action<string, int> _progressEvent;
        private IAsyncResult _asyncFetch;

        public AccountsViewController()
        {
            ServiceManager.Instance.Get<IEventBroker>().RegisterPublisher(this);
            // A no-op default means that callbacks sent before any owner subscribes are dropped
            // instead of failing on a null delegate.
            _ownerInvoke = delegate { };
            _progressEvent = null;
        }

        public void Initialize()
        {
            // RootNode stays null until this runs.
            _root = GetNavigationRoot();
            PropertyChanged += (sender, args) => Logger.DebugFormat("AccountsView - Property changed: {0}", args.PropertyName);
        }

        /// <summary>
        /// Returns the cached root if there is one. Otherwise it disposes any earlier connection
        /// and builds one from the registered HTTP REST service, falling back to the parameterless
        /// connection if that throws.
        /// </summary>
        private NavigationRoot GetNavigationRoot()
        {
            if (_root != null) return _root;
            if (_conn != null) _conn.Dispose();

            try
            {
                _conn = new RestConnection(ServiceManager.Get<IHttpRestService>());
            }
            catch
            {
                _conn = new RestConnection();
            }
            return _conn.PathRoot;
        }

        public RestObject RootNode => this._root;

        public RestObject SelectedNode
        {
            get
            {
                return _selectedNode;
            }
            set
            {
                var node = value;
                // The node is reloaded before it is stored, so assigning the same node again still
                // refreshes it; SyncSelectedFolder relies on this.
                if (node != null) node.ReloadFromCacheService();
                _selectedNode = node;
                OnPropertyChanged("SelectedNode");
            }
        }

        public string SelectedFolder
        {
            get { return _selectedFolder; }
            set
            {
                _selectedFolder = value;
                OnPropertyChanged("SelectedFolder");
            }
        }

        public RestObject CurrentAccount { get; set; }

        public IList<RestObject> GetChildNodes(RestObject restNode, bool cached)
        {
            var parentNode = restNode;
            var rv = new List<RestObject>();
            // A null restNode fails here, because no null check comes first.
            rv.AddRange(from n in parentNode.GetEnumerator<RestObject>(cached)
                        where n is AccountNode || n is ContainerNode || n is VaultNode
                        select n);
            return rv;
        }

        public void GetChildNodes(RestObject restNode, bool cached, Action<IList<RestObject>> notifyComplete)
        {
            var parentNode = restNode;
            // Vault nodes are reported as having no children. The empty list is delivered through
            // the owner invoke, and no fetch is started.
            if (parentNode is VaultNode)
            {
                _ownerInvoke(notifyComplete, new List<RestObject>());
                return;
            }

            // This text goes with every progress report of the fetch.
            const string fetchMessage = "Downloading folders, please wait...";

            // Starts the asynchronous operation.
            _asyncFetch = new Action<string, RestObject, bool, Action<IList<RestObject>>>(BeginFetchChildren).BeginInvoke(fetchMessage, parentNode, cached, notifyComplete, null, null);
        }

        private void NotifyFileRouteUi(string clientName, string folderName)
        {
            var data = new ConnectedDesktopSelectedClient { ClientName = clientName, SelectedFolder = folderName };
            ConnectedDesktopSelectedClientEventArgs.Publish(this, data);
        }

        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterPublisher(this);
            _ownerInvoke = delegate { };
            if (_conn != null) _conn.Dispose();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            try
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Only a folder change is published. It carries the selected node's name, or null
                // when no node is selected.
                if (propertyName == "SelectedFolder")
                {
                    NotifyFileRouteUi(_selectedNode == null ? null : _selectedNode.Name, _selectedFolder);
                }
            }
            catch (Exception e)
            {
                // Errors from handlers or from publishing are logged and swallowed, so the
                // property setters do not throw them.
                Logger.Warn("AccountsView - Property changed: " + propertyName, e);
            }
        }

        public event OwnerBeginInvoke OwnerInvoke
        {
            // Add replaces instead of combining, so only the most recently added handler is kept.
            add { _ownerInvoke = value; }
            // Removing the last handler restores a no-op, so later invocations stay safe.
            remove { _ownerInvoke = (OwnerBeginInvoke)Delegate.Remove(_ownerInvoke, value) ?? new OwnerBeginInvoke(delegate { }); }
        }

        /// <summary>
        /// Runs on a background thread. It reports 0, then each value the enumerator's callback
        /// passes, then the completion list, which is empty if obj is null. Exceptions are logged
        /// and forwarded.
        /// </summary>
        private void BeginFetchChildren(string msg, RestObject obj, bool cached, Action<IList<RestObject>> notifyComplete)
        {
            try
            {
                var parentNode = obj;
                var rv = new List<RestObject>();

                if (parentNode != null)
                {
                    _ownerInvoke(new Action<string, int>(OnFetchProgress), msg, 0);
                    Action<int> cb = i => _ownerInvoke(new Action<string, int>(OnFetchProgress), msg, i);

                    rv.AddRange(from n in parentNode.GetAsyncEnumerator<RestObject>(cached, null, cb)
                                where n is AccountNode || n is ContainerNode || n is VaultNode
                                select n);
                }

                _ownerInvoke(notifyComplete, rv);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                ExceptionHandling.Instance.OnErrorAsync(e);
            }
            finally
            {
                // Runs even after a failure, so listeners always get a final 100 and, through
                // OnFetchProgress, a PropertyChanged named "FetchComplete".
                _ownerInvoke(new Action<string, int>(OnFetchProgress), "FetchComplete", 100);
            }
        }

        public event Action<string, int> FetchProgress
        {
            // As with OwnerInvoke, a new handler replaces the previous one.
            add { _progressEvent = value; }
            remove { _progressEvent -= value; }
        }

        private void OnFetchProgress(string msg, int progress)
        {
            if (_progressEvent != null)
                _progressEvent(msg, progress);

            // Any report of exactly 100 also raises PropertyChanged, using the message as the
            // property name.
            if (progress == 100)
                OnPropertyChanged(msg);
        }

        public void SyncSelectedFolder()
        {
            // Self-assignment reloads the node from the cache and raises SelectedNode changed.
            SelectedNode = SelectedNode;
        }
    }
}
