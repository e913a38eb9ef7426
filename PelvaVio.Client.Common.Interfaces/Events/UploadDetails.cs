/*
 * Wraps an ITransferInfo for passing as upload data; it keeps the reference it was given and
 * returns it unchanged through Information.
 */
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class UploadDetails
    {
        private ITransferInfo _information;

        public UploadDetails(ITransferInfo information)
        {
            _information = information;
        }

        public ITransferInfo Information
        {
            get { return _information; }
        }
    }
}
