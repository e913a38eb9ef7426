using PelvaVio.Client.Common.Interfaces.Events;
using System.IO;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// Implementation of IApplicationEvent to provide a method for publishing a new set of details back to
    /// the client.
    /// </summary>
    public class CustomApplicationEvent : IApplicationEvent
    {
        readonly ItemObjectIdentifier _identifier;
        readonly IApplicationContextDetails _dtls;

        /// <summary>
        /// Constructor for the event providing data
        /// </summary>
        /// <param name="dtls">Host information</param>
        /// <param name="id">Identifier for what we want to navigate to</param>
        public CustomApplicationEvent(IApplicationContextDetails dtls, ItemObjectIdentifier id)
        {
            _identifier = id;
            _dtls = dtls;
        }


        /// <summary>
        /// Publish the details of the identified item
        /// </summary>
        /// <param name="hostInfo"></param>
        public void Publish(HostInfo hostInfo)
        {
            // The factory may give null, and then nothing is published.
            IItemDataDetails id = GetDetails();

            if(id == null)
            {
                return;
            }

            PostDataDetails info = new PostDataDetails(id);
            info.Publish();
        }

        private IInformDispatcher InformDispatcher
        {
            get { return ServiceManager.Instance.Get<IInformDispatcher>(); }
        }

        private IItemDataDetails GetDetails()
        {
            IItemDataDetails details = ServiceManager.Instance.Get<IItemDataDetailsFactory>().Create(_dtls, _identifier);
            return details;
        }

        /// <summary>
        /// Post back to the home page
        /// </summary>
        /// <param name="hostInfo"></param>
        public static void PostHome(IApplicationContextDetails hostInfo)
        {
            // Each Post helper builds an identifier with a fixed id of "0" for a known object name
            // and sends it through the inform dispatcher for the host.
            Dispatch(hostInfo, new CustomApplicationEvent(hostInfo, ItemObjectIdentifier.HomeIdentifier(hostInfo)));
        }


        /// <summary>
        /// Post back to the company page
        /// </summary>
        /// <param name="hostInfo"></param>
        public static void PostCompany(IApplicationContextDetails hostInfo)
        {
            Dispatch(hostInfo, new CustomApplicationEvent(hostInfo, ItemObjectIdentifier.CompanyIdentifier(hostInfo)));
        }

        /// <summary>
        /// Post back to the company snapshot page
        /// </summary>
        /// <param name="hostInfo"></param>
        public static void PostCompanySnapshot(IApplicationContextDetails hostInfo)
        {
            Dispatch(hostInfo, new CustomApplicationEvent(hostInfo, ItemObjectIdentifier.CompanySnapshotIdentifier(hostInfo)));
        }

            
        /// <summary>
        /// Post back to the Report Center
        /// </summary>
        /// <param name="hostInfo"></param>
        public static void PostReportCenter(IApplicationContextDetails hostInfo)
        {
            Dispatch(hostInfo, new CustomApplicationEvent(hostInfo, ItemObjectIdentifier.ReportCenterIdentifier(hostInfo)));
        }

        /// <summary>
        /// Post back to the None folder
        /// </summary>
        /// <param name="hostInfo"></param>
        public static void PostNone(IApplicationContextDetails hostInfo)
        {
            Dispatch(hostInfo, new CustomApplicationEvent(hostInfo, ItemObjectIdentifier.NoneItemIdentifier(hostInfo)));
        }

        /// <summary>
        /// The event is handed to the dispatcher instead of being published directly, so the
        /// dispatcher decides when it runs for the host.
        /// </summary>
        static private void Dispatch(IApplicationContextDetails hostInfo, CustomApplicationEvent evnt)
        {
            ServiceManager.Instance.Get<IInformDispatcher>().InformApplicationEvent(hostInfo.HostInfo, evnt);
        }
   }
}
