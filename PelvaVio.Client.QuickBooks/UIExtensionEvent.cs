/*
 * Turns a QuickBooks UI extension event, such as a menu command or a request for a record's
 * details, into the matching request event. It is built either from the event's XML node or
 * directly from a host and object identifier, and the second way always makes it a
 * TransactionDetails request. Publish does nothing unless the connection manager reports that it
 * can connect; otherwise it routes on the event tag.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.Log;
using System.Xml;

namespace PelvaVio.Client.QuickBooks
{
    internal class UIExtensionEvent : QBEvent
    {
        static new readonly ILog Logger = LogManager.GetLogger();
        private HostInfo _hostInfo;
        private string _eventName, _objectType, _objectId;

        public override HostInfo Host
        {
            get
            {
                return _hostInfo;
            }
        }

        /// <summary>
        /// Event tags are compared exactly and case-sensitively; a tag not matched below is dropped
        /// without logging.
        /// </summary>
        public override void Publish()
        {
            // Without a connection every event is dropped after an info log, including detail
            // requests.
            if (!ServiceManager.Instance.Get<IConnectionManager>().ConnectionDetails.CanConnect)
            {
                Logger.InfoFormat("Execute ignoring UIExtensionEvent because conenction not available");
                return;
            }

            // A detail request needs the item details built first; if the factory returns null,
            // nothing is dispatched.
            if (IsTransactionDetails)
            {
                var details = GetDetails();
                if (null == details)
                    return;

                Dispatch(new PostDataDetails(details));
            }
            else if (_eventName == "AttachDocuments")
                Dispatch(new RequestAttachEventArgs(_hostInfo));
            else if (_eventName == "ViewDocuments")
                Dispatch(new RequestViewDocumentsEventArgs(_hostInfo));
            else if (_eventName == "ViewNotes")
                Dispatch(new RequestViewNotesEventArgs(_hostInfo));
            else if (_eventName == "Backup")
                Dispatch(new RequestBackupEventArgs());
            else if (_eventName == "Restore")
                Dispatch(new RequestRestoreEventArgs());
            else if (_eventName == "Options")
                Dispatch(new OptionsRequestEventArgs());
            else if (_eventName == "GoToWebsite")
                Dispatch(new RequestBelnoRenWebSiteEventArgs());
        }

        /// <summary>
        /// Wraps the stored file path, host, object type and ID into an ItemObjectIdentifier and
        /// asks the registered IItemDataDetailsFactory for the details; returns null for non-detail
        /// events.
        /// </summary>
        private IItemDataDetails GetDetails()
        {
            if (!IsTransactionDetails)
                return null;

            var appDetails = new QuickBooksDetails(_companyFilePath, _hostInfo);
            var objectId = new ItemObjectIdentifier(appDetails, _objectType, _objectId);

            var details = ServiceManager.Instance.Get<IItemDataDetailsFactory>()
                .Create(new QuickBooksDetails(_companyFilePath, _hostInfo), objectId);
            return details;
        }


        public override bool IsTransactionDetails
        {
            get
            {
                return _eventName == "TransactionDetails";
            }
        }

        /// <summary>
        /// Builds a detail request directly: the object type and ID come from the identifier via
        /// AsId, while this constructor does not set the company file path.
        /// </summary>
        public UIExtensionEvent(HostInfo host, ItemObjectIdentifier identifier)
        {
            _hostInfo = host;

            _eventName = "TransactionDetails";
            _objectType = identifier.ObjectType.AsId();
            _objectId = identifier.ObjectId.AsId();
        }

        /// <summary>
        /// Only CompanyFilePath, HostInfo, EventTag and CurrentWindow children are read; others are
        /// ignored.
        /// </summary>
        public UIExtensionEvent(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "CompanyFilePath")
                {
                    _companyFilePath = childNode.InnerText;
                }
                else if (childNode.Name == "HostInfo")
                {
                    _hostInfo = GetHostInfo(childNode);
                }
                else if (childNode.Name == "EventTag")
                {
                    _eventName = childNode.InnerText;
                }
                else if (childNode.Name == "CurrentWindow")
                {
                    // Transaction and list windows write to the same two fields, so whichever type
                    // or ID element comes last in the node wins.
                    foreach (XmlNode optionNode in childNode.ChildNodes)
                    {
                        if (optionNode.Name == "TxnType")
                        {
                            _objectType = optionNode.InnerText;
                        }
                        else if (optionNode.Name == "TxnID")
                        {
                            _objectId = optionNode.InnerText;
                        }
                        else if (optionNode.Name == "ListType")
                        {
                            _objectType = optionNode.InnerText;
                        }
                        else if (optionNode.Name == "ListID")
                        {
                            _objectId = optionNode.InnerText;
                        }
                    }
                }
            }
        }
    }
}
