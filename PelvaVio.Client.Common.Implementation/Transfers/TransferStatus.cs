/*
 * Reports current transfers by asking the registered transfer manager for its details and wrapping
 * each one in a TransferDetails. UpdateStatus is not supported.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    [ServiceImplementation(ServiceLocation.Internal, ServiceConfiguration.ClientAndServer, typeof(ITransferStatus))]
    public class TransferStatus : ITransferStatus
    {
        public TransferDetails[] CurrentTransfers
        {
            get {
                // If the registered service is not a TransferManager, or none is registered, the
                // cast gives null and an empty array is returned.
                var manager = ServiceManager.Get<ITransferManager>() as TransferManager;
                if (manager != null) {
                    var details = manager.GetTransferDetails();
                    var transferDetails = new TransferDetails[details.Length];
                    for (var i = 0; i < details.Length; i++)
                    {
                        transferDetails[i] = new TransferDetails(details[i]);
                    }
                    return transferDetails;
                }
                return new TransferDetails[0];
            }
        }

        public void UpdateStatus(ITransferInfo transferInfo){throw new System.NotSupportedException();}
    }
}
